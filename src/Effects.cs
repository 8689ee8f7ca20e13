/*
 * Plays a one-shot burst of debris chunks and particle systems, then hands its object back to
 * SimplePool once everything has finished. Init parents and places the object and launches each
 * ChunkPhysics with random gravity, force, spin and fade time drawn from the inspector ranges. It
 * then starts the particles and schedules TryDestroy after the longest chunk DestroyTime.
 * TryDestroy waits, one frame at a time, until no particle system is alive, then despawns. Stop
 * can halt the particles early and move the object under another parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effects : MonoBehaviour
{
    [Tooltip("Ссылки на физичекие разлетающиеся кусочки")]
    [SerializeField] private ChunkPhysics[] m_ChunkPhysics;
    [Tooltip("Ссылки на партиклы")]
    [SerializeField] private ParticleSystem[] m_Particles;
    /// <summary>
    /// Default local position: origin in x and y, with z taken from Match3Manager for the Effects
    /// layer name.
    /// </summary>
    private readonly Vector3 VECTOR_POSITION = new Vector3(0.0f, 0.0f, Match3Manager.GetZPositionByLayer(Layer.Effects.ToString()));

    [Tooltip("Минимальный физический скейл, для регулирываания падения")]
    [SerializeField] [Range(1.0f, 5.0f)] private float m_MinPhysicGravityScale = 1.0f;
    [Tooltip("Максимальный физический скейл, для регулирываания падения")]
    [SerializeField] [Range(1.0f, 5.0f)] private float m_MaxPhysicGravityScale = 1.0f;
    [Tooltip("Минимальная сила по Х")]
    [SerializeField] [Range(-500.0f, 500.0f)] private float m_MinRelativeForceX;
    [Tooltip("Максимальная сила по Х")]
    [SerializeField] [Range(-500.0f, 500.0f)] private float m_MaxRelativeForceX;
    [Tooltip("Минимальная сила по Y")]
    [SerializeField] [Range(-500.0f, 500.0f)] private float m_MinRelativeForceY;
    [Tooltip("Максимальная сила по Y")]
    [SerializeField] [Range(-500.0f, 500.0f)] private float m_MaxRelativeForceY;
    [Tooltip("Минимальная угловая скорость")]
    [SerializeField] [Range(-360.0f, 360.0f)] private float m_MinAngularVelocity;
    [Tooltip("Максимальная угловая скорость")]
    [SerializeField] [Range(-360.0f, 360.0f)] private float m_MaxAngularVelocity;
    [Tooltip("Минимальное время ухода в альфу")]
    [SerializeField] [Range(0.0f, 10.0f)] private float m_MinFadeTime;
    [Tooltip("Максимальное время ухода в альфу")]
    [SerializeField] [Range(0.0f, 10.0f)] private float m_MaxFadeTime;

    private Effects m_VictoryHintEffects;

    public void Init(Transform parent, bool resetPosition = false, Effects victoryHintEffects = null)
    {
        transform.SetParent(parent);

        // The layer depth is applied first; resetPosition then replaces it with the parent's
        // origin, z included.
        transform.localPosition = VECTOR_POSITION;
        if (resetPosition == true)
        {
            transform.localPosition = Vector3.zero;
        }

        transform.localScale = Vector3.one;

        m_VictoryHintEffects = victoryHintEffects;

        // Tracks the largest DestroyTime. With fade times 1.2 and 2.0 the chunks report 1.7 and
        // 2.5, so TryDestroy runs after 2.5 seconds; with no chunks it stays 0.
        float chunkTime = 0.0f;
        for (int i = 0; i < m_ChunkPhysics.Length; i++)
        {
            // Init has to come first because it caches the components the following setters use
            // and resets the chunk's position and alpha.
            m_ChunkPhysics[i].Init();
            m_ChunkPhysics[i].SetGravityScale(UnityEngine.Random.Range(m_MinPhysicGravityScale, m_MaxPhysicGravityScale));
            m_ChunkPhysics[i].AddRelativeForce(new Vector2(UnityEngine.Random.Range(m_MinRelativeForceX, m_MaxRelativeForceX), UnityEngine.Random.Range(m_MinRelativeForceY, m_MaxRelativeForceY)));
            m_ChunkPhysics[i].SetAngularVelocity(UnityEngine.Random.Range(m_MinAngularVelocity, m_MaxAngularVelocity));
            m_ChunkPhysics[i].Fade(UnityEngine.Random.Range(m_MinFadeTime, m_MaxFadeTime));
            chunkTime = chunkTime < m_ChunkPhysics[i].DestroyTime ? m_ChunkPhysics[i].DestroyTime : chunkTime;
        }
        Invoke("TryDestroy", chunkTime);

        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].Play();
        }
    }

    private void TryDestroy()
    {
        // Without particles there is nothing left to wait for once the chunks have faded.
        if (m_Particles.Length > 0)
        {
            StartCoroutine(DestoyGameBoardPieceEffectCoroutine());
        }
        else
        {
            OnDestroy();
        }
    }

    private IEnumerator DestoyGameBoardPieceEffectCoroutine()
    {
        bool isParticleAlive = true;

        while (isParticleAlive)
        {
            // Any live system keeps the flag true and ends the scan; the flag becomes false only
            // when every system has been checked and none is alive.
            for (int i = 0; i < m_Particles.Length; i++)
            {
                if (m_Particles[i].IsAlive())
                {
                    isParticleAlive = true;
                    break;
                }
                isParticleAlive = false;
            }

            // Waits a frame between checks, so despawning happens on the frame after the check
            // that finds nothing alive.
            yield return null;
        }

        OnDestroy();
    }

    private void OnDestroy()
    {
        if (m_VictoryHintEffects != null)
        {
            m_VictoryHintEffects = null;
        }

        SimplePool.Despawn(gameObject);
    }

    public void Stop(Transform parentTransform)
    {
        transform.SetParent(parentTransform);

        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].Stop();
        }
    }

    public void SetLocalPosition(Vector3 value)
    {
        transform.localPosition = value;
    }

    public void SetLocalRotation(Vector3 value)
    {
        transform.localRotation = Quaternion.Euler(value);
    }
}
