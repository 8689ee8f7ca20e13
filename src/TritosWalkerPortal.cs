/*
 * A walker portal variant with fixed sprites and sounds. Its enter and exit coroutines move pieces
 * like the tritos portal, but over 0.2 seconds, with no fading and no interruption check.
 * Destruction shrinks the portal over 1.5 seconds and returns it to the pool only when the shrink
 * completes.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class TritosWalkerPortal : WalkerPortal
{
    private const float DESTROY_TIME_ANIMATION = 1.5f;

    private const float TIME_TO_TELEPORTATION = 0.2f;

    [SerializeField]
    protected Sprite m_WalkerPortalSprite;
    [SerializeField]
    protected Sprite m_WalkerPortalChildSprite;

    [SerializeField]
    protected SpriteRenderer m_ChildWalkerPortal_1;
    [SerializeField]
    protected SpriteRenderer m_ChildWalkerPortal_2;
    [SerializeField]
    protected SpriteRenderer m_ChildWalkerPortal_3;

    protected sealed override void OnLifeChanged()
    {
        // The root and first two children share the portal sprite, while the third child gets the
        // separate child sprite. The portal is then centred in its cell.
        m_SpriteRenderer.sprite = m_WalkerPortalSprite;
        m_ChildWalkerPortal_1.sprite = m_WalkerPortalSprite;
        m_ChildWalkerPortal_2.sprite = m_WalkerPortalSprite;
        m_ChildWalkerPortal_3.sprite = m_WalkerPortalChildSprite;

        m_Transform.localPosition = Vector3.zero;
    }

    protected sealed override IEnumerator EnterPortalAnimation()
    {
        WrapperMatch3Sound.Instance.PlaySound_PathTargetPortalIn();

        float progress = 0f;
        float startTime = Time.time;

        GameBoardPiece piece = HostingPortalCell.Content;
        Transform pieceTransform = piece.GetComponent<Transform>();

        while (progress < 1f)
        {
            // Clamped Lerp, so progress reaches 1 at 0.2 s. At 0.1 s the piece is halfway to the
            // portal at half scale.
            progress = Mathf.Lerp(0f, 1f, (Time.time - startTime) / TIME_TO_TELEPORTATION);
            pieceTransform.localPosition = Vector3.Lerp(new Vector3(0f, 0f, piece.transform.localPosition.z), new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, piece.transform.localPosition.z), progress);
            pieceTransform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, progress);

            yield return null;
        }
    }

    protected sealed override IEnumerator ExitPortalAnimation()
    {
        WrapperMatch3Sound.Instance.PlaySound_PathTargetPortalOut();

        float progress = 0f;
        float startTime = Time.time;

        GameBoardPiece piece = CurrentOutCell.Content;
        Transform pieceTransform = piece.GetComponent<Transform>();
        // The exit move starts from the out cell's portal position, at the piece's own depth, and
        // ends at the cell centre.
        Vector3 cellPosition = CurrentOutCell.Portal.transform.localPosition;
        Vector3 position = new Vector3(cellPosition.x, cellPosition.y, piece.transform.localPosition.z);

        progress = 0f;
        startTime = Time.time;
        while (progress < 1f)
        {
            progress = Mathf.Lerp(0f, 1f, (Time.time - startTime) / TIME_TO_TELEPORTATION);
            pieceTransform.localPosition = Vector3.Lerp(position, new Vector3(0f, 0f, piece.transform.localPosition.z), progress);
            pieceTransform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, progress);

            yield return null;
        }
    }

    protected sealed override void OnDestroyingGamePiece()
    {
        // Despawning in OnComplete keeps the object alive until the 1.5-second scale-down has
        // played.
        m_Transform.DOScale(0f, DESTROY_TIME_ANIMATION)
            .OnComplete(() =>
                        {
                            SimplePool.Despawn(gameObject);
                        });
    }
}
