/*
 * Turns a combo bomb into a radial blast once it loses life. OnLifeDowngrade raises the animator's
 * Explosion flag and starts a coroutine that waits out the current clip, capped at 0.7 s. The
 * coroutine then spawns a pooled wave explosion and force effect sized by ExplosionRadius, and
 * only after that runs the base life-downgrade and destroy animation. Init picks the radius from
 * the combo size, and VirtualDestroyGameBoardPiece marks the same area for pre-destruction without
 * any effects.
 */
using System.Collections;
using UnityEngine;

public class ComboItemExplosion : ComboItem
{
    private readonly float MAX_TIME_DELAY_BEFORE_DESTROY = 0.7f;

    /// <summary>
    /// Blast radius handed to every spawned wave. It is set only in Init, so a type outside the
    /// four combo sizes keeps the previous value, which is 0 on a fresh object.
    /// </summary>
    protected int ExplosionRadius { get; private set; }

    public sealed override void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        // Clearing Explosion before base.Init means each initialisation starts with the flag off;
        // OnLifeDowngrade is the only place that sets it back to true.
        if (m_Animator != null)
        {
            m_Animator.SetBool("Explosion", false);
        }

        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);

        // Example: type ITEM_COMBO_M gives ExplosionRadius 3, which later reaches both
        // WaveItemsExplosion.Init and WaveItemsForceEffect.Init.
        switch ((ItemType)type)
        {
            case ItemType.ITEM_COMBO_S:
                ExplosionRadius = 1;
                break;

            case ItemType.ITEM_COMBO_M:
                ExplosionRadius = 3;
                break;

            case ItemType.ITEM_COMBO_L:
                ExplosionRadius = 4;
                break;

            case ItemType.ITEM_COMBO_XL:
                ExplosionRadius = 5;
                break;

        }
    }

    protected sealed override void OnLifeDowngrade()
    {
        // With an animator, the base handling is deferred into the coroutine's callback so that it
        // runs after the effects are spawned. Without an animator it runs at once, and this class
        // spawns no wave.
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
    /// Left empty, so this item skips the base class's neighbour handling; neighbours are reached
    /// only through the spawned wave explosion.
    /// </summary>
    protected sealed override void TryDestroyNeightbourContent(WhoDestroyMeType whoDestroyMeType, GameBoardCell cell)
    {
    }

    /// <summary>
    /// Empty, so the normal destroy path plays nothing here; the coroutine calls the base version
    /// itself after the delay.
    /// </summary>
    protected sealed override void PlayDestroyingAnimation()
    {
    }

    private IEnumerator PlayDestroyingAnimationWithDelay(System.Action callback)
    {
        // deltaTime is read before the one-frame wait and subtracted from the clip length below,
        // accounting for that frame.
        var deltaTime = Time.deltaTime;
        yield return null;
        PlayDestroySound();

        float timeDelayBeforeDestroy = 0;
        if (m_Animator)
        {
            // Example: a 1.0 s clip at deltaTime 0.016 gives 0.984, which is capped to 0.7; a 0.5
            // s clip gives 0.484 and is kept.
            timeDelayBeforeDestroy = m_Animator.GetCurrentAnimatorStateInfo(0).length - deltaTime;
            timeDelayBeforeDestroy = timeDelayBeforeDestroy < MAX_TIME_DELAY_BEFORE_DESTROY ? timeDelayBeforeDestroy : MAX_TIME_DELAY_BEFORE_DESTROY;
        }
        yield return new WaitForSeconds(timeDelayBeforeDestroy);

        GameObject waveInstanceGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetWaveItemsExplosionPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        WaveItemsExplosion waveItemsExplosion = waveInstanceGO.GetComponent<WaveItemsExplosion>();
        waveItemsExplosion.Init(ExplosionRadius, HostingCell, GenerateWhoDestroyMeTypeItem());

        // Only the S and L combos start a shock wave. ShockWave.Get may return null, and then the
        // shake is skipped.
        if ((ItemType)Type == ItemType.ITEM_COMBO_S || (ItemType)Type == ItemType.ITEM_COMBO_L)
        {
            ShockWave shockWave = ShockWave.Get();
            if (shockWave != null)
            {
                if ((ItemType)Type == ItemType.ITEM_COMBO_S)
                    shockWave.StartIt(HostingCell.CellTransform.position, false, 10f, 0.02f, 0.05f);
                else
                    shockWave.StartIt(HostingCell.CellTransform.position, false, 7.5f, 0.2f, 0.145f);
            }
        }

        if (HostingCell)
        {
            GameObject waveItemsForceEffect = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetWaveItemsForceEffectPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            WaveItemsForceEffect currentComponentGenerator = waveItemsForceEffect.GetComponent<WaveItemsForceEffect>();
            currentComponentGenerator.Init(ExplosionRadius, HostingCell, (ItemType)Type);
        }

        // The deferred base.OnLifeDowngrade runs only after the waves are spawned, and the base
        // destroy animation comes last.
        callback?.Invoke();

        base.PlayDestroyingAnimation();
    }

    /// <summary>
    /// Marks the blast area ahead of time with the same radius and cell; both parameters are
    /// ignored.
    /// </summary>
    protected sealed override void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        PreDestroyWaveItemsExplosion tmp = new PreDestroyWaveItemsExplosion();
        tmp.Init(ExplosionRadius, HostingCell, GenerateWhoDestroyMeTypeItem());
    }
}
