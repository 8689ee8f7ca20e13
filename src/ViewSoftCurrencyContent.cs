/*
 * Label showing the profile's soft currency count. It is filled once at Start and refreshed on
 * every onEditSoftCurrencyCount event. It unsubscribes in OnDestroy, so a destroyed label is not
 * updated.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class ViewSoftCurrencyContent : MonoBehaviour
{
    [SerializeField]
    private Text m_LabelCountSoftCurrency;

    // Use this for initialization
    void Start()
    {
        Profile.onEditSoftCurrencyCount += UpdateLabelCountLife;
        UpdateLabelCountLife();
    }

    void UpdateLabelCountLife()
    {
        m_LabelCountSoftCurrency.SetTextAndWrap(Profile.GetProfileModel.soft_currency_count.ToString(), false, Localization.IsIranStore());
    }

    private void OnDestroy()
    {
        Profile.onEditSoftCurrencyCount -= UpdateLabelCountLife;
    }
}
