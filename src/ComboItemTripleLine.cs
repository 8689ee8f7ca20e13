/*
 * Makes a combo that fires three lines along each axis from the 3x3 block around its cell.
 * OnLifeDowngrade sets the animator's Explosion flag and runs a coroutine that waits out the clip,
 * capped at 0.7 s. The coroutine destroys the contents of the eight neighbours and spawns outward
 * line explosions from the edge and corner cells. It then runs the deferred base life-downgrade
 * and destroy animation. VirtualDestroyGameBoardPiece walks the same neighbours to pre-mark them
 * instead.
 */
using System.Collections;
using UnityEngine;

public class ComboItemTripleLine : ComboItem
{
    private readonly float MAX_TIME_DELAY_BEFORE_DESTROY = 0.7f;

    public sealed override void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        if (m_Animator != null)
        {
            // The flag starts off at each Init; only OnLifeDowngrade sets it to true.
            m_Animator.SetBool("Explosion", false);
        }

        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);
    }

    protected sealed override void OnLifeDowngrade()
    {
        // Without an animator, the base handling runs immediately and the coroutine's neighbour
        // sweep does not happen.
        if (m_Animator != null)
        {
            m_Animator.SetBool("Explosion", true);

            StartCoroutine(PlayDestroyingAnimationWithDelay(()=>
            {
                base.OnLifeDowngrade();
            }));
        }
        else
        {
            base.OnLifeDowngrade();
        }
    }



    /// <summary>
    /// Empty: neighbours are handled by the coroutine's sweep instead.
    /// </summary>
    protected sealed override void TryDestroyNeightbourContent(WhoDestroyMeType whoDestroyMeType, GameBoardCell cell)
    {
    }

    /// <summary>
    /// Empty, so the normal destroy path plays nothing; the coroutine calls the base version after
    /// the sweep.
    /// </summary>
    protected sealed override void PlayDestroyingAnimation()
    {
    }

    private IEnumerator PlayDestroyingAnimationWithDelay(System.Action callback)
    {
        yield return null;
        PlayDestroySound();

        float timeDelayBeforeDestroy = 0;
        if (m_Animator)
        {
            // Unlike the radial combo, no frame time is subtracted here: a 0.5 s clip waits 0.5 s,
            // and a 1.2 s clip is capped at 0.7 s.
            timeDelayBeforeDestroy = m_Animator.GetCurrentAnimatorStateInfo(0).length;
            timeDelayBeforeDestroy = timeDelayBeforeDestroy < MAX_TIME_DELAY_BEFORE_DESTROY ? timeDelayBeforeDestroy : MAX_TIME_DELAY_BEFORE_DESTROY;
        }
        yield return new WaitForSeconds(timeDelayBeforeDestroy);

        // Read once, before any neighbour is destroyed, so the hosting cell's carpet state decides
        // for all eight cells.
        var isHasPotentialLayoutCarpet = HostingCell.IsCanLayOutCarpet();
        GameBoardCell cell = null;

        // i is the column offset and j the row offset. Skipping the centre (0,0) leaves exactly
        // the eight neighbours.
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                if (i == 0 && j == 0)
                    continue;

                cell = Match3Manager.Instance.GameBoard.GetCellUnsafeInsideGameField(HostingCell.Column + i, HostingCell.Row + j);

                // A neighbour that yields no cell is skipped, along with the lines it would have
                // fired.
                if (cell)
                {
                    if (isHasPotentialLayoutCarpet)
                    {
                        // This is only ever called with true, so it can enable carpet creation on
                        // a neighbour but never clears it.
                        cell.SetIsCanCreateCarpet(isHasPotentialLayoutCarpet);
                    }

                    if (cell.HasContent)
                    {
                        // Neighbour contents are destroyed with this item's own WhoDestroyMe
                        // before any line starts from those cells.
                        cell.Content.DestroyGamePiece(cell, WhoDestroyMe);
                    }

                    // Each edge cell fires outward, and each corner fires along both of its
                    // outward axes. Example: row offset -1 fires Up from columns -1, 0 and 1, and
                    // column offset +1 fires Right from rows -1, 0 and 1. Together with the
                    // opposite sides, the block yields three full columns and three full rows.
                    if (i == -1 && j == -1)
                    {
                        GenerateLine(cell, Direction.Left);
                        GenerateLine(cell, Direction.Up);
                    }
                    else if (i == 0 && j == -1)
                    {
                        GenerateLine(cell, Direction.Up);
                    }
                    else if (i == 1 && j == -1)
                    {
                        GenerateLine(cell, Direction.Up);
                        GenerateLine(cell, Direction.Right);
                    }
                    else if (i == 1 && j == 0)
                    {
                        GenerateLine(cell, Direction.Right);
                    }
                    else if (i == 1 && j == 1)
                    {
                        GenerateLine(cell, Direction.Right);
                        GenerateLine(cell, Direction.Down);
                    }
                    else if (i == 0 && j == 1)
                    {
                        GenerateLine(cell, Direction.Down);
                    }
                    else if (i == -1 && j == 1)
                    {
                        GenerateLine(cell, Direction.Down);
                        GenerateLine(cell, Direction.Left);
                    }
                    else if (i == -1 && j == 0)
                    {
                        GenerateLine(cell, Direction.Left);
                    }
                }
            }
        }

        // The deferred base.OnLifeDowngrade runs only after every neighbour and line has been
        // handled.
        callback?.Invoke();

        base.PlayDestroyingAnimation();
    }

    /// <summary>
    /// Starts the line at the given neighbour, but the carpet flag still comes from the hosting
    /// cell.
    /// </summary>
    private void GenerateLine(GameBoardCell cell, Direction direction)
    {
        GameObject lineInstanceGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetComboItemLineDestroy((ItemType)Type), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        if (lineInstanceGO != null)
        {
            LineItemsExplosion currentComponentGenerator = lineInstanceGO.GetComponent<LineItemsExplosion>();
            currentComponentGenerator.Init(LineExplosionType.ONE, cell, direction, (ItemType)Type, HostingCell.IsCanLayOutCarpet() || HostingCell.IsCarpetWillBeCreatedInThisCell());
        }
    }

    /// <summary>
    /// Runs the same sweep without destroying anything or spawning effects. Neighbour contents get
    /// PreDestroyGameBoardPieceByComboItem, and each line direction gets a
    /// PreDestroyLineItemsExplosion; both parameters are ignored.
    /// </summary>
    protected sealed override void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        GameBoardCell cell = null;

        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                if (i == 0 && j == 0)
                    continue;

                cell = Match3Manager.Instance.GameBoard.GetCellUnsafeInsideGameField(HostingCell.Column + i, HostingCell.Row + j);

                if (cell)
                {
                    if (cell.HasContent)
                    {
                        cell.Content.PreDestroyGameBoardPieceByComboItem(WhoDestroyMe);
                    }

                    // Uses the same direction table as the coroutine, so the pre-marked lines
                    // match the ones fired later.
                    if (i == -1 && j == -1)
                    {
                        PreDestroyLine(cell, Direction.Left);
                        PreDestroyLine(cell, Direction.Up);
                    }
                    else if (i == 0 && j == -1)
                    {
                        PreDestroyLine(cell, Direction.Up);
                    }
                    else if (i == 1 && j == -1)
                    {
                        PreDestroyLine(cell, Direction.Up);
                        PreDestroyLine(cell, Direction.Right);
                    }
                    else if (i == 1 && j == 0)
                    {
                        PreDestroyLine(cell, Direction.Right);
                    }
                    else if (i == 1 && j == 1)
                    {
                        PreDestroyLine(cell, Direction.Right);
                        PreDestroyLine(cell, Direction.Down);
                    }
                    else if (i == 0 && j == 1)
                    {
                        PreDestroyLine(cell, Direction.Down);
                    }
                    else if (i == -1 && j == 1)
                    {
                        PreDestroyLine(cell, Direction.Down);
                        PreDestroyLine(cell, Direction.Left);
                    }
                    else if (i == -1 && j == 0)
                    {
                        PreDestroyLine(cell, Direction.Left);
                    }
                }
            }
        }
    }

    private void PreDestroyLine(GameBoardCell cell, Direction direction)
    {
        PreDestroyLineItemsExplosion tmp = new PreDestroyLineItemsExplosion();
        tmp.Init(cell, direction);
    }
}
