/// <summary>
/// Marks in advance what a WaveItemsExplosion of the same radius will hit.
/// </summary>
public class PreDestroyWaveItemsExplosion
{
	public void Init(int radius, GameBoardCell cell, WhoDestroyMeType whoDestroyMeType)
	{
		for (int x = -radius; x <= radius; x++)
		{
			for (int y = -radius; y <= radius; y++)
			{
				GameBoardCell target = cell.GameBoard.GetCell(cell.Column + x, cell.Row + y);
				int ring = WaveItemsExplosion.GetRing(x, y);
				if (target != null && target.HasContent && ring > 0 && ring <= radius)
				{
					target.Content.PreDestroyGameBoardPieceByComboItem(whoDestroyMeType);
				}
			}
		}
	}
}
