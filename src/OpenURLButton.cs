/*
 * OnPress opens URL with Application.OpenURL, for hooking to a button.
 */
using UnityEngine;

public class OpenURLButton : MonoBehaviour
{
    public string URL;

    public void OnPress()
    {
        Application.OpenURL(URL);
    }
}
