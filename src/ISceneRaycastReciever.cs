/*
 * Receives pointer-down events on the scene, along with Unity's event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface ISceneRaycastReciever
{
    void OnPointerDownScene(PointerEventData eventData);
}
