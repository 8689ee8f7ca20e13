/*
 * Drives one flying debris piece of an effect. Init caches the transform, sprite renderer and
 * Rigidbody2D once and remembers the first local position. Every Init call then restores that
 * position, unit scale and full alpha, so a reused piece starts from the same spot. Effects sets
 * gravity, force, spin and a fade, and reads DestroyTime to know when the piece is done.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ChunkPhysics : MonoBehaviour
{
    private float m_DestoyTime;
    
    private Vector3 m_StartPosition;

    private Transform m_PieceTransform;
    private SpriteRenderer m_SpriteRenderer;
    private Rigidbody2D m_Rigidbody2D;

    private bool m_IsInitChunk;

    public float DestroyTime
    {
        get
        {
            return m_DestoyTime;
        }
        private set
        {
            // Adds half a second past the fade, so Fade(2.0f) gives a DestroyTime of 2.5.
            m_DestoyTime = value + 0.5f;
        }
    }

    public void Init()
    {
        if(m_IsInitChunk == false)
        {
            m_PieceTransform = GetComponent<Transform>();
            m_SpriteRenderer = GetComponent<SpriteRenderer>();
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
            // Captured only on the first Init; every later Init returns the piece here.
            m_StartPosition = new Vector3(m_PieceTransform.localPosition.x, m_PieceTransform.localPosition.y, m_PieceTransform.localPosition.z);
            m_IsInitChunk = true;
        }

        ResetChunkPhysics();
    }

    private void ResetChunkPhysics()
    {
        m_PieceTransform.localPosition = m_StartPosition;
        m_PieceTransform.localScale = Vector3.one;
        Color color = m_SpriteRenderer.color;
        color.a = 1.0f;
        m_SpriteRenderer.color = color;
    }

    public void Fade(float time)
    {
        DestroyTime = time;
        m_SpriteRenderer.DOFade(0.0f, time).SetEase(Ease.InQuint);
    }

    public void SetAngularVelocity(float value)
    {
        m_Rigidbody2D.angularVelocity = value;
    }

    public void AddRelativeForce(Vector2 vector)
    {
        m_Rigidbody2D.AddRelativeForce(vector, ForceMode2D.Force);
    }

    public void SetGravityScale(float value)
    {
        m_Rigidbody2D.gravityScale = value;
    }
}
