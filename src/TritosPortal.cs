/*
 * Sets up an entry or exit portal's look and placement from its portal type, and animates pieces
 * through it. OnLifeChanged picks the animator, light and border sprites, particles and position
 * for the type. The enter coroutine shrinks and fades the hosting cell's piece toward the portal.
 * The exit coroutine grows and fades in the out cell's piece, moving it from the portal to the
 * cell centre. Either coroutine snaps the piece back to the centre at full scale if it starts
 * being destroyed or appearing mid-move.
 */
using UnityEngine;

public class TritosPortal : Portal
{
    /// <summary>
    /// Both coroutines finish after 0.05 seconds, only a few frames at typical frame rates.
    /// </summary>
    private const float TIME_TO_TELEPORTATION = 0.05f;

    [Tooltip("Аниматор контроллер входящего портала")]
    [SerializeField]
    private RuntimeAnimatorController PortalInAnimatorContoler;
    [Tooltip("Аниматор контроллер выходящего портала")]
    [SerializeField]
    private RuntimeAnimatorController PortalOutAnimatorContoler;

    [Tooltip("Спрайт света входящего портала")]
    [SerializeField]
    private Sprite m_PortalInLight;
    [Tooltip("Спрайт света выходящего портала")]
    [SerializeField]
    private Sprite m_PortalOutLight;
    [Tooltip("Спрайт границы входящего портала")]
    [SerializeField]
    private Sprite m_PortalInBorder;
    [Tooltip("Спрайт границы выходящего портала")]
    [SerializeField]
    private Sprite m_PortalOutBorder;
    [Tooltip("Ссылка на свет портала")]
    [SerializeField]
    private GameObject m_PortalLight;
    [Tooltip("Ссылка на границы портала")]
    [SerializeField]
    private GameObject m_PortalBorder;
    [Tooltip("Ссылка на партиклы входящего портала")]
    [SerializeField]
    private GameObject m_PortalInParticle;
    [Tooltip("Ссылка на партиклы выходящего портала")]
    [SerializeField]
    private GameObject m_PortalOutParticle;

    protected sealed override void OnLifeChanged()
    {
        // Both particle sets are switched off first, so only the one for the current type ends up
        // active.
        m_PortalInParticle.SetActive(false);
        m_PortalOutParticle.SetActive(false);

        if (PortalType == PortalType.In)
        {
            gameObject.GetComponent<Animator>().runtimeAnimatorController = PortalInAnimatorContoler;
            m_PortalLight.GetComponent<SpriteRenderer>().sprite = m_PortalInLight;
            m_PortalBorder.GetComponent<SpriteRenderer>().sprite = m_PortalInBorder;

            // Entry portals sit half a cell below the centre, with z taken from the sprite's
            // sorting layer.
            m_Transform.localPosition = new Vector3(0f, -GameBoardCell.CELL_SIZE * 0.5f, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));

            m_PortalLight.transform.localPosition = new Vector3(0f, 0f, Match3Manager.GetZPositionByLayer(m_PortalLight.GetComponent<SpriteRenderer>().sortingLayerName));
            m_PortalBorder.transform.localPosition = new Vector3(0f, 0f, Match3Manager.GetZPositionByLayer(m_PortalBorder.GetComponent<SpriteRenderer>().sortingLayerName));

            m_PortalInParticle.SetActive(true);
        }
        else
        {
            gameObject.GetComponent<Animator>().runtimeAnimatorController = PortalOutAnimatorContoler;
            m_PortalLight.GetComponent<SpriteRenderer>().sprite = m_PortalOutLight;
            m_PortalBorder.GetComponent<SpriteRenderer>().sprite = m_PortalOutBorder;

            // Exit portals sit half a cell above the centre and are turned 180 degrees.
            m_Transform.localPosition = new Vector3(0f, GameBoardCell.CELL_SIZE * 0.5f, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));
            m_Transform.localRotation = Quaternion.Euler(0f, 0f, 180f);

            m_PortalLight.transform.localPosition = new Vector3(0f, 0f, Match3Manager.GetZPositionByLayer(m_PortalLight.GetComponent<SpriteRenderer>().sortingLayerName));
            m_PortalBorder.transform.localPosition = new Vector3(0f, 0f, Match3Manager.GetZPositionByLayer(m_PortalBorder.GetComponent<SpriteRenderer>().sortingLayerName));

            m_PortalOutParticle.SetActive(true);
        }
    }

    protected sealed override System.Collections.IEnumerator EnterPortalAnimation()
    {
        float progress = 0f;
        float startTime = Time.time;

        GameBoardPiece piece = HostingPortalCell.Content;
        Transform pieceTransform = piece.GetComponent<Transform>();
        SpriteRenderer pieceSpriteRenderer = piece.GetComponent<SpriteRenderer>();
        // Falls back to a child renderer for pieces whose sprite is not on the root object.
        if (pieceSpriteRenderer == null)
        {
            pieceSpriteRenderer = piece.GetComponentInChildren<SpriteRenderer>();
        }

        // A local copy of the colour; only its alpha is changed and written back each frame.
        Color color = pieceSpriteRenderer.color;

        while (progress < 1f)
        {
            if (piece.IsDestroyingProcess || piece.IsAppearProcess)
            {
                // Interrupted: the piece is put back at the cell centre at full scale, and forcing
                // progress to 1 ends the loop after this frame.
                ResetGameBoardPiece(pieceTransform);

                progress = 1f;

                yield return null;
            }
            else
            {
                // Mathf.Lerp clamps its fraction to 0..1, so progress is elapsed time over 0.05 s,
                // capped at 1. At 0.025 s it is 0.5, which puts the piece halfway to the portal at
                // half scale and half alpha.
                progress = Mathf.Lerp(0f, 1f, (Time.time - startTime) / TIME_TO_TELEPORTATION);
                pieceTransform.localPosition = Vector3.Lerp(new Vector3(0f, 0f, piece.transform.localPosition.z), new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, piece.transform.localPosition.z), progress);
                pieceTransform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, progress);

                color.a = 1f - progress;
                pieceSpriteRenderer.color = color;

                yield return null;
            } 
        }
    }

    private void ResetGameBoardPiece(Transform pieceTransform)
    {
        pieceTransform.localPosition = new Vector3(0f, 0f, pieceTransform.localPosition.z);
        pieceTransform.localScale = Vector3.one;
    }

    protected sealed override System.Collections.IEnumerator ExitPortalAnimation()
    {
        float progress = 0f;
        float startTime = Time.time;

        GameBoardPiece piece = CurrentOutCell.Content;
        // With no piece in the exit cell, the coroutine ends at once.
        if (piece != null)
        {
            Transform pieceTransform = piece.GetComponent<Transform>();
            SpriteRenderer pieceSpriteRenderer = piece.GetComponent<SpriteRenderer>();
            if (pieceSpriteRenderer == null)
            {
                pieceSpriteRenderer = piece.GetComponentInChildren<SpriteRenderer>();
            }

            Color color = pieceSpriteRenderer.color;
            // The start point is the exit cell's portal position, at the piece's own depth.
            Vector3 cellPosition = CurrentOutCell.Portal.transform.localPosition;
            Vector3 position = new Vector3(cellPosition.x, cellPosition.y, piece.transform.localPosition.z);

            progress = 0f;
            startTime = Time.time;

            while (progress < 1f)
            {
                if (piece.IsDestroyingProcess || piece.IsAppearProcess)
                {
                    ResetGameBoardPiece(pieceTransform);

                    progress = 1f;

                    yield return null;
                }
                else
                {
                    progress = Mathf.Lerp(0f, 1f, (Time.time - startTime) / TIME_TO_TELEPORTATION);
                    // Mirror of the entry move: from the portal to the centre, scale 0 to 1, with
                    // alpha rising along with progress.
                    pieceTransform.localPosition = Vector3.Lerp(position, new Vector3(0f, 0f, piece.transform.localPosition.z), progress);
                    pieceTransform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, progress);

                    color.a = progress;
                    pieceSpriteRenderer.color = color;

                    yield return null;
                }
            }

            // The interrupted branch never sets alpha, so this final write leaves the piece fully
            // opaque either way.
            color.a = 1f;
            pieceSpriteRenderer.color = color;
        }
    }
}
