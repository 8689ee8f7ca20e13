/*
 * A combo item on the match-3 board. When it is destroyed, it adds a share to the charged booster,
 * spawns a pooled destroy effect and then runs the base destroy animation. A quick second tap is
 * passed to the board mechanics as a double click, but only while the board allows swaps, the item
 * is stable and not animating, and the tutorial has not blocked it. Subclasses can replace both
 * the tap handling and the final destroy step through the two virtual methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ComboItem : Item, IPointerClickHandler
{
    private static readonly float MAX_CHARGE_BOOSTER_FILL_VALUE = 100;
    private static readonly float CHARGE_BOOSTER_FILL_VALUE_FROM_S = 15;
    private static readonly float CHARGE_BOOSTER_FILL_VALUE_FROM_M = 20;
    private static readonly float CHARGE_BOOSTER_FILL_VALUE_FROM_L = 40;
    private static readonly float CHARGE_BOOSTER_FILL_VALUE_FROM_XL = 50;
    
    public static readonly float[] CHARGED_COMBO_BOOSTER_KOEF_ARRAY = new float[]{0f, 0.10f, 0.15f, 0.20f, 0.25f, 0.30f, 0.35f, 0.40f, 0.45f, 0.50f};   

    private float m_ClickTime;
    /// <summary>
    /// Maximum gap in seconds between two taps for them to count as a double click.
    /// </summary>
    private readonly float DOUBLE_CLICK_TIME = 0.35f;
    /// <summary>
    /// Set by SetBlockedDoubleTapFromTutorial and cleared on every Init.
    /// </summary>
    private bool m_BlockedDoubleTapFromTutorial = false;   

    private float GetChargedItemSpeedKoef()
    {
        // AdditionalChargeSpeed acts as a percentage bonus: 0 gives 1.0, and 20 gives 1.2.
        return  (100 + Match3Manager.Instance.GameBoard.AdditionalChargeSpeed) / 100f;
    }

    public override void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);

        if (m_Animator != null)
        {
            // A random normalized start time makes the idle animations of different items start at
            // different phases.
            m_Animator.Play("Idle", -1, Random.Range(0.0f, 1.0f));
        }

        if (!itsFirstTimeGameBoardGenerate)
        {
            // The creation sound plays only for items made during play, not while the board is
            // first generated.
            WrapperMatch3Sound.Instance.PlaySound_CreateComboItem();
        }

        m_BlockedDoubleTapFromTutorial = false;        
    }

    private void FillChargedBooster()
    {
        // The fill is the size constant times the speed factor divided by 100, a fraction of a
        // full booster. For example, L with a 20 bonus gives 40 × 1.2 / 100 = 0.48. The last
        // argument is 1 to 4 by size, and any other type adds nothing.
        switch ((ItemType)Type)
        {
            case ItemType.ITEM_COMBO_S:
                Match3Manager.Instance.GameBoard.AddComboItemDestroyCounterForOnePlayerTurn(m_Transform, HostingCell, CHARGE_BOOSTER_FILL_VALUE_FROM_S * GetChargedItemSpeedKoef() / MAX_CHARGE_BOOSTER_FILL_VALUE, 1);
                break;
            case ItemType.ITEM_COMBO_M:
                Match3Manager.Instance.GameBoard.AddComboItemDestroyCounterForOnePlayerTurn(m_Transform, HostingCell, CHARGE_BOOSTER_FILL_VALUE_FROM_M * GetChargedItemSpeedKoef() / MAX_CHARGE_BOOSTER_FILL_VALUE, 2);
                break;
            case ItemType.ITEM_COMBO_L:
                Match3Manager.Instance.GameBoard.AddComboItemDestroyCounterForOnePlayerTurn(m_Transform, HostingCell, CHARGE_BOOSTER_FILL_VALUE_FROM_L * GetChargedItemSpeedKoef() / MAX_CHARGE_BOOSTER_FILL_VALUE, 3);
                break;
            case ItemType.ITEM_COMBO_XL:
                Match3Manager.Instance.GameBoard.AddComboItemDestroyCounterForOnePlayerTurn(m_Transform, HostingCell, CHARGE_BOOSTER_FILL_VALUE_FROM_XL * GetChargedItemSpeedKoef() / MAX_CHARGE_BOOSTER_FILL_VALUE, 4);
                break;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnPointerClick();        
    }

    protected virtual void OnPointerClick()
    {
        if (Match3Manager.Instance.IsCanSwap && IsStable && !IsAnimating && !m_BlockedDoubleTapFromTutorial)
        {
            // Taps at 1.00 and 1.30 differ by 0.30 ≤ 0.35, which counts as a double click. Taps at
            // 1.00 and 1.40 differ by 0.40, which only restarts the window.
            if (Time.time - m_ClickTime > DOUBLE_CLICK_TIME)
            {
                m_ClickTime = Time.time;
            }
            else
            {
                // The time is refreshed here too, so a third quick tap within 0.35 s counts as
                // another double click.
                m_ClickTime = Time.time;
                if (IsAppearProcess)
                {
                    SetIsAppearProcess(false);
                }               
                
                Match3Manager.Instance.GameBoard.Mechanics.OnItemDoubleClick(this);
            }
        }
    }

    protected override void PlayDestroyingAnimation()
    {        
        // The booster is filled first, then the effect spawns, then the subclass-replaceable
        // destroy step runs.
        FillChargedBooster();

        PlayDestroyComboItemEffects();

        PlayBaseDestroyAnimationOrDestroyItemImmediatly();
    }

    protected virtual void PlayBaseDestroyAnimationOrDestroyItemImmediatly()
    {
        base.PlayDestroyingAnimation();
    }

    private void PlayDestroyComboItemEffects()
    {
        var effectGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyComboItemPrefab((ItemType)Type), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        // The spawned object is checked before use and no effect is shown if it is missing.
        if (effectGO)
        {
            Effects effects = effectGO.GetComponent<Effects>();
            effects.Init(HostingCell.CellTransform, false, null);
        }
    }

    public void SetBlockedDoubleTapFromTutorial()
    {
        m_BlockedDoubleTapFromTutorial = true;
    }

    protected void PlayDestroySound()
    {
        WrapperMatch3Sound.Instance.PlaySound_DestroyComboItem((ItemType)Type);
    }
}
