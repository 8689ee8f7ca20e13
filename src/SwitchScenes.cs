/*
 * Press loads build scene sceneNum; in Start, the Button is made non-interactable if that scene is
 * already active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SwitchScenes : MonoBehaviour
{
    public int sceneNum;

    void Start()
    {
        int currentscene = SceneManager.GetActiveScene().buildIndex;
        if(sceneNum == currentscene)
        {
            GetComponent<Button>().interactable = false;
        }
    }

    public void Press()
    {
        // Indexes outside 0 to sceneCountInBuildSettings - 1 are logged and ignored; with 3
        // scenes, index 3 is rejected.
        if (sceneNum < 0)
        {
            Debug.LogError("no negative scenes");
            return;
        }
        if (sceneNum >= SceneManager.sceneCountInBuildSettings)
        {
            Debug.LogError("scene doesn't exist");
            return;
        }
        SceneManager.LoadScene(sceneNum);
    }
}
