/*
 * A board piece on a portal cell that moves the piece standing there to a linked exit cell. A
 * negative id makes an entry portal, a positive one an exit, and zero leaves the type at its
 * default. SetOutCellForPortal links both portals at once. Teleportation then runs the enter
 * animation, the content move, the exit animation, the end notice and the PortalsPass hook in that
 * order, and CurrentOutCell stays non-null for the whole run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Portal : GameBoardPiece
{
    public static readonly int WALKER_PORTAL_ID = 100;

    protected PortalType PortalType { get; private set; }
    public int PortalId { get; private set; }

    public GameBoardCell HostingPortalCell { get; private set; }
    public GameBoardCell HostingOutPortalCell { get; private set; }
    public GameBoardCell HostingInPortalCell { get; private set; }

    protected GameBoardCell CurrentOutCell { get; private set; }

    public void Init(GameBoardCell cell, int portalId, Transform parent)
    {
        HostingPortalCell = cell;
        PortalId = portalId;

        if (portalId < 0)
        {
            PortalType = PortalType.PORTAL_IN;
        }
        else if (portalId > 0)
        {
            PortalType = PortalType.PORTAL_OUT;
        }

        base.Init(1, parent);
    }

    public bool IsInPortal()
    {
        if (PortalType == PortalType.PORTAL_IN)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires the exit cell to already hold a Portal, which learns this cell as its entry.
    /// </summary>
    public void SetOutCellForPortal(GameBoardCell cell)
    {
        HostingOutPortalCell = cell;
        cell.Portal.SetInCellForPortal(HostingPortalCell);
    }

    public void SetInCellForPortal(GameBoardCell cell)
    {
        HostingInPortalCell = cell;
    }

    /// <summary>
    /// Does nothing when the exit cell is occupied. CurrentOutCell is set before the coroutine
    /// starts, so CanTeleportItem reports false until EndTeleportation clears it.
    /// </summary>
    public void Teleportation()
    {
        CurrentOutCell = GetOutPortalCell();
        if (CurrentOutCell)
        {
            StartCoroutine(TeleportationCoroutine());
        }
    }

    private IEnumerator TeleportationCoroutine()
    {
        yield return StartCoroutine(EnterPortalAnimation());

        ChangeCellContentInPortal();

        yield return StartCoroutine(ExitPortalAnimation());

        EndTeleportation();

        PortalsPass();
    }

    protected void EndTeleportation()
    {
        GameBoardPieceMovement movement = CurrentOutCell.Content as GameBoardPieceMovement;
        if (movement)
        {
            movement.EndTeleportation();
        }

        CurrentOutCell = null;
    }

    /// <summary>
    /// Only content that is a GameBoardPieceMovement is moved; any other content stays in the
    /// portal cell.
    /// </summary>
    protected void ChangeCellContentInPortal()
    {
        GameBoardPieceMovement movement = HostingPortalCell.Content as GameBoardPieceMovement;
        if (movement)
        {
            movement.ChangeCellContent(CurrentOutCell);
        }
    }

    private GameBoardCell GetOutPortalCell()
    {
        if (HostingOutPortalCell.HasContent == false)
        {
            return HostingOutPortalCell;
        }

        return null;
    }

    public bool CanTeleportItem()
    {
        if (CurrentOutCell != null)
        {
            return false;
        }

        if (HostingOutPortalCell.HasContent == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The base versions log an error and wait one frame, so the sequence still completes without
    /// an override.
    /// </summary>
    protected virtual IEnumerator EnterPortalAnimation()
    {
        Debug.LogError("=== Portal : Please ovveride IEnumerator EnterPortalAnimation() =====");
        yield return null;
    }

    protected virtual IEnumerator ExitPortalAnimation()
    {
        Debug.LogError("=== Portal : Please ovveride IEnumerator ExitPortalAnimation() =====");
        yield return null;
    }

    protected virtual void PortalsPass()
    {

    }
}
