/*
 * Button whose click handler only plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class ViewButtonTaskContent : MonoBehaviour
{
    [SerializeField]
    private Button m_buttonOpenWindowTask;

    // Use this for initialization
    void Start()
    {
        m_buttonOpenWindowTask.onClick.AddListener(OpenWindowInventory);
    }

    void OpenWindowInventory()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }
}
