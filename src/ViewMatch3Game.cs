/*
 * On Awake, registers itself with GameManager and loads all match-3 windows, deleting them again
 * when destroyed; it also exposes its canvas and that canvas's transform.
 */
using UnityEngine;

public class ViewMatch3Game : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private Transform TransformCanvas;

	void Awake()
	{
        GameManager.Instance.ViewMatch3Game = this;
        LoadWindowManager.LoadAllWindowInMatch3();
	}

    private void OnDestroy()
    {
        LoadWindowManager.DeleteAllWindowInMatch3();
    }


    public Canvas GetCanvas { get { return this.canvas; } }
    public Transform GetTransformCanvas { get { return this.TransformCanvas; } }
}
