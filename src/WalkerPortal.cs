/*
 * A portal whose pass removes the walker portal from both the entry and exit cells, and which
 * plays a tap sound on pointer down while swaps are allowed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WalkerPortal : Portal, IPointerDownHandler
{
    protected sealed override void PortalsPass()
    {
        HostingOutPortalCell.RemoveWalkerPortal();
        HostingPortalCell.RemoveWalkerPortal();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Match3Manager.Instance.IsCanSwap)
        {
            WrapperMatch3Sound.Instance.PlaySound_TapTargetPathPortal();
        }
    }
}
