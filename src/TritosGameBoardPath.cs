/*
 * Renders walker path segments with five child animation objects instead of a sprite. Each redraw
 * hides all five, resets their rotation, and enables one rotated to the segment's shape, keeping
 * it in m_ActivePath. Full pieces are chosen from the direction of travel that GetPathDirection
 * reports. Half pieces are chosen from the PathType and from whether the segment is first, last or
 * a portal cell. DestroyPath fades the active object's sprite with DOTween and destroys the
 * segment only afterwards.
 */
using UnityEngine;
using DG.Tweening;

public class TritosGameBoardPath : GameBoardPath
{
    /// <summary>
    /// Seconds the fade-out in DestroyPath lasts before the GameObject is destroyed.
    /// </summary>
    private static readonly float TIME_DESTROY_FADE_PATH = 3;

    [SerializeField]
    private GameObject m_PathHorizontalAnimation;

    [SerializeField]
    private GameObject m_PathTurnClockwiseAnimation;

    [SerializeField]
    private GameObject m_PathTurnCounterClockwiseAnimation;

    [SerializeField]
    private GameObject m_PathHorizontalStartAnimation;

    [SerializeField]
    private GameObject m_PathHorizontalEndAnimation;

    /// <summary>
    /// The object enabled by the latest redraw; DestroyPath fades its sprite, so it must be set
    /// before DestroyPath runs.
    /// </summary>
    private GameObject m_ActivePath;

    /// <summary>
    /// Type has already been set by the calling Draw method in the base class.
    /// </summary>
    protected override void RenderPath(PathType type)
    {
        // Connect can redraw a segment more than once, so every object is reset first; without
        // this, an earlier shape and rotation would stay visible next to the new one.
        m_ActivePath = null;

        m_PathHorizontalAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_PathTurnClockwiseAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_PathTurnCounterClockwiseAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);

        m_PathHorizontalAnimation.SetActive(false);
        m_PathTurnClockwiseAnimation.SetActive(false);
        m_PathTurnCounterClockwiseAnimation.SetActive(false);
        m_PathHorizontalStartAnimation.SetActive(false);
        m_PathHorizontalEndAnimation.SetActive(false);

        DrawWaterPathAnimation(type);
    }

    /// <summary>
    /// Straight and corner types all go through DrawAnimation, which reads the travel direction
    /// rather than the type, so the turn sense picks the clockwise or counterclockwise clip. The
    /// four half types go to DrawHalfAnimation, and any other type enables nothing.
    /// </summary>
    private void DrawWaterPathAnimation(PathType type)
    {
        switch (type)
        {
            case PathType.PATH_HORIZONTAL:
            case PathType.PATH_VERTICAL:
            case PathType.PATH_CORNER_BOTTOM_RIGHT:
            case PathType.PATH_CORNER_BOTTOM_LEFT:
            case PathType.PATH_CORNER_TOP_LEFT:
            case PathType.PATH_CORNER_TOP_RIGHT:

                DrawAnimation();

                break;
            case PathType.PATH_HORIZONTAL_HALF_LEFT:
            case PathType.PATH_HORIZONTAL_HALF_RIGHT:
            case PathType.PATH_VERTICAL_HALF_BOTTOM:
            case PathType.PATH_VERTICAL_HALF_TOP:
                DrawHalfAnimation(type);
                break;
        }
    }

    /// <summary>
    /// The start clip rotates by the side the half points to: right 0, top 90, left 180, bottom
    /// 270. The end clip uses the opposite angle for the same type; e.g. HALF_RIGHT is 0 on the
    /// start clip and 180 on the end clip.
    /// </summary>
    private void DrawHalfAnimation(PathType type)
    {
        // No predecessor means the first segment of the chain, which points toward its successor.
        if (PreviousCell == null)
        {
            switch (type)
            {
                case PathType.PATH_HORIZONTAL_HALF_RIGHT:
                    m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_PathHorizontalStartAnimation.SetActive(true);
                    break;
                case PathType.PATH_HORIZONTAL_HALF_LEFT:
                    m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    m_PathHorizontalStartAnimation.SetActive(true);
                    break;
                case PathType.PATH_VERTICAL_HALF_BOTTOM:
                    m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
                    m_PathHorizontalStartAnimation.SetActive(true);
                    break;
                case PathType.PATH_VERTICAL_HALF_TOP:
                    m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    m_PathHorizontalStartAnimation.SetActive(true);
                    break;
            }

            // m_ActivePath is set even when the type matched no case, and the clip then stays
            // hidden.
            m_ActivePath = m_PathHorizontalStartAnimation;
        }
        else if (NextCell == null)
        {
            // No successor means the last segment, which points back toward its predecessor.
            switch (type)
            {
                case PathType.PATH_HORIZONTAL_HALF_RIGHT:
                    m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    m_PathHorizontalEndAnimation.SetActive(true);
                    break;
                case PathType.PATH_HORIZONTAL_HALF_LEFT:
                    m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_PathHorizontalEndAnimation.SetActive(true);
                    break;
                case PathType.PATH_VERTICAL_HALF_BOTTOM:
                    m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    m_PathHorizontalEndAnimation.SetActive(true);
                    break;
                case PathType.PATH_VERTICAL_HALF_TOP:
                    m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
                    m_PathHorizontalEndAnimation.SetActive(true);
                    break;
            }

            m_ActivePath = m_PathHorizontalEndAnimation;
        }

        // Both neighbours are set for walker portal cells, which Connect draws as halves. An entry
        // portal points back toward its predecessor and gets the end clip; an exit portal points
        // toward its successor and gets the start clip. A cell with neither portal flag enables
        // nothing, and m_ActivePath stays null.
        if (PreviousCell != null && NextCell != null)
        {
            if (CurrentCell.HasInPortal)
            {
                switch (type)
                {
                    case PathType.PATH_HORIZONTAL_HALF_RIGHT:
                        m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                        m_PathHorizontalEndAnimation.SetActive(true);
                        break;
                    case PathType.PATH_HORIZONTAL_HALF_LEFT:
                        m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        m_PathHorizontalEndAnimation.SetActive(true);
                        break;
                    case PathType.PATH_VERTICAL_HALF_BOTTOM:
                        m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                        m_PathHorizontalEndAnimation.SetActive(true);
                        break;
                    case PathType.PATH_VERTICAL_HALF_TOP:
                        m_PathHorizontalEndAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
                        m_PathHorizontalEndAnimation.SetActive(true);
                        break;
                }

                m_ActivePath = m_PathHorizontalEndAnimation;
            }
            else if (CurrentCell.HasOutPortal)
            {
                switch (type)
                {
                    case PathType.PATH_HORIZONTAL_HALF_RIGHT:
                        m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        m_PathHorizontalStartAnimation.SetActive(true);
                        break;
                    case PathType.PATH_HORIZONTAL_HALF_LEFT:
                        m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                        m_PathHorizontalStartAnimation.SetActive(true);
                        break;
                    case PathType.PATH_VERTICAL_HALF_BOTTOM:
                        m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
                        m_PathHorizontalStartAnimation.SetActive(true);
                        break;
                    case PathType.PATH_VERTICAL_HALF_TOP:
                        m_PathHorizontalStartAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                        m_PathHorizontalStartAnimation.SetActive(true);
                        break;
                }

                m_ActivePath = m_PathHorizontalStartAnimation;
            }
        }
    }

    /// <summary>
    /// Fades the active clip's sprite alpha to 0 over TIME_DESTROY_FADE_PATH seconds and destroys
    /// the GameObject in OnComplete, so the segment stays in the scene while it fades.
    /// </summary>
    public override void DestroyPath()
    {
        SpriteRenderer renderer = m_ActivePath.GetComponent<SpriteRenderer>();

        renderer.DOFade(0, TIME_DESTROY_FADE_PATH).OnComplete(() =>
        {
            base.DestroyPath();
        });
    }

    /// <summary>
    /// All three cells are needed, so a segment without both neighbours draws nothing, and
    /// PathDirection.NONE, as for a portal jump, enables nothing.
    /// </summary>
    private void DrawAnimation()
    {
        if (PreviousCell != null && CurrentCell != null && NextCell != null)
        {
            switch (GetPathDirection(PreviousCell, CurrentCell, NextCell))
            {
                // Straight pieces share one clip rotated to the direction of travel: RIGHT 0, UP
                // 90, LEFT 180, DOWN -90.
                case PathDirection.RIGHT:
                    m_PathHorizontalAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);

                    m_PathHorizontalAnimation.SetActive(true);

                    m_ActivePath = m_PathHorizontalAnimation;
                    break;
                case PathDirection.LEFT:
                    m_PathHorizontalAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

                    m_PathHorizontalAnimation.SetActive(true);

                    m_ActivePath = m_PathHorizontalAnimation;
                    break;
                case PathDirection.UP:
                    m_PathHorizontalAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));

                    m_PathHorizontalAnimation.SetActive(true);

                    m_ActivePath = m_PathHorizontalAnimation;
                    break;
                case PathDirection.DOWN:
                    m_PathHorizontalAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));

                    m_PathHorizontalAnimation.SetActive(true);

                    m_ActivePath = m_PathHorizontalAnimation;
                    break;
                // Corners rotate by their entering direction with the straight angles (RIGHT 0, UP
                // 90, LEFT 180, DOWN 270 or -90). RIGHT_UP, DOWN_RIGHT, LEFT_DOWN and UP_LEFT turn
                // counterclockwise and use that clip; RIGHT_DOWN, LEFT_UP, DOWN_LEFT and UP_RIGHT
                // use the clockwise clip.
                case PathDirection.RIGHT_UP:
                    m_PathTurnCounterClockwiseAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);

                    m_PathTurnCounterClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnCounterClockwiseAnimation;

                    break;
                case PathDirection.RIGHT_DOWN:
                    m_PathTurnClockwiseAnimation.transform.localRotation = Quaternion.Euler(Vector3.zero);

                    m_PathTurnClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnClockwiseAnimation;

                    break;
                case PathDirection.LEFT_UP:
                    m_PathTurnClockwiseAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

                    m_PathTurnClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnClockwiseAnimation;

                    break;
                case PathDirection.LEFT_DOWN:
                    m_PathTurnCounterClockwiseAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

                    m_PathTurnCounterClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnCounterClockwiseAnimation;

                    break;
                case PathDirection.DOWN_RIGHT:
                    // DOWN_RIGHT uses 270 while DOWN_LEFT uses -90; the two values give the same
                    // rotation.
                    m_PathTurnCounterClockwiseAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));

                    m_PathTurnCounterClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnCounterClockwiseAnimation;

                    break;
                case PathDirection.DOWN_LEFT:
                    m_PathTurnClockwiseAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));

                    m_PathTurnClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnClockwiseAnimation;

                    break;
                case PathDirection.UP_RIGHT:
                    m_PathTurnClockwiseAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));

                    m_PathTurnClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnClockwiseAnimation;

                    break;
                case PathDirection.UP_LEFT:
                    m_PathTurnCounterClockwiseAnimation.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));

                    m_PathTurnCounterClockwiseAnimation.SetActive(true);

                    m_ActivePath = m_PathTurnCounterClockwiseAnimation;

                    break;
            }
        }
    }
}
