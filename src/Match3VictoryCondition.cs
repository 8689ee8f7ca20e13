/// <summary>
/// Tracks one level goal as CurrentValue against NeedValue, with each change shown through
/// Match3Manager.UpdateConditionUI. For VICTORY_OCCUPANT and VICTORY_TILE_OCCUPANT_COVER, NeedValue
/// counts down while CurrentValue stays 0. For example, a need of 3 goes 3, 2, 1, 0, and
/// IsConditionComplete turns true at 0 == 0.
/// </summary>
public class Match3VictoryCondition
{
    public Match3VictoryCondition(VictoryType type, int value)
    {
        Type = type;
        NeedValue = value;
        CurrentValue = 0;
    }

    public VictoryType Type { get; private set; }
    public int NeedValue { get; private set; }
    public int CurrentValue { get; private set; }

    public bool IsConditionComplete()
    {
        return CurrentValue == NeedValue;
    }

    public void UpdateCondition(VictoryType type)
    {
        if (type == VictoryType.VICTORY_OCCUPANT || type == VictoryType.VICTORY_TILE_OCCUPANT_COVER)
        {
            NeedValue--;
            NeedValue = NeedValue >= 0 ? NeedValue : 0;
        }
        else
        {
            CurrentValue++;
            // For other goal types, CurrentValue counts up and is capped at NeedValue, so the
            // equality test can still be met after extra hits.
            CurrentValue = CurrentValue >= NeedValue ? NeedValue : CurrentValue;
        }

        Match3Manager.Instance.UpdateConditionUI(type, CurrentValue, NeedValue);
    }

    public void UpdateDynamicCondition(VictoryType type, int needValue)
    {
        // UpdateDynamicCondition ignores goal types other than the two count-down ones.
        if (type != VictoryType.VICTORY_OCCUPANT && type != VictoryType.VICTORY_TILE_OCCUPANT_COVER)
        {
            return;
        }

        CurrentValue = 0;
        NeedValue = needValue;

        Match3Manager.Instance.UpdateConditionUI(type, CurrentValue, NeedValue);
    }
}
