/*
 * Splits camera movement into four states. IMoveCamStatable holds a per-frame update and a setter
 * for each state, while IMoveCamState runs the current state's update and picks the next state.
 */
using UnityEngine;
using DG.Tweening;

public interface IMoveCamStatable
{
    void NonActiveStateMoveCamUpdate();
    void FirstDragStateMoveCamUpdate();
    void NormalDragStateMoveCamUpdate();
    void ZoomModStateMoveCamUpdate();

    void SetNonActiveState();
    void SetFirstDragState();
    void SetNormalDragState();
    void SetZoomModeState();
}

public interface IMoveCamState
{
    void OnMoveCamUpdate();
    void SetNextState();
}
