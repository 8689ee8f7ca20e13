/*
 * Scene root for the three-steps event. On Awake it connects both databases, loads the profile and
 * localization, sets full-resolution textures, registers with GameManager and loads the event
 * windows. Those windows are deleted when it is destroyed.
 */
using Common.LoadWindow;
using LoaderProject;
using UnityEngine;
using Wrappers;

public class ViewGameEventThreeSteps : MonoBehaviour {

    [SerializeField]
    private Canvas canvas;
    [SerializeField]
    private Transform TransformCanvas;

    void Awake()
    {
        DataExtractor.Instance.SQLiteDBConnectorGameDB.Connect();
        DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
        Profile.LoadAllDataProfileModel();
        Localization.SetLocalizationSettings(true);
        // A limit of 0 uses full-resolution textures.
        QualitySettings.masterTextureLimit = 0;
        GameManager.Instance.ViewGameEventThreeSteps = this;

        LoadWindowManager.LoadAllWindowInGameEventThreeSteps();
    }

    private void OnDestroy()
    {
        LoadWindowManager.DeleteAllWindowInGameEventThreeSteps();
    }

    public Canvas GetCanvas
    {
        get { return canvas; }
    }

    public Transform GetTransformCanvas
    {
        get { return TransformCanvas; }
    }
}
