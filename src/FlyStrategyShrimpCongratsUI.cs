/// <summary>
/// A marathon point arcs to the shrimp congratulation in the HUD.
/// </summary>
public class FlyStrategyShrimpCongratsUI : FlyStrategyItem
{
}
