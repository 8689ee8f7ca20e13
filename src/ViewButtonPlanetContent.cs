/*
 * A button that plays the click sound and asks GameManager to load the Planets scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewButtonPlanetContent : MonoBehaviour
{
    [SerializeField]
    private Button m_buttonOpenWindowPlanet;

    // Use this for initialization
    void Start()
    {
        m_buttonOpenWindowPlanet.onClick.AddListener(OnOpenWindowPlanet);
    }

    private void OnOpenWindowPlanet()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Planets, 0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
