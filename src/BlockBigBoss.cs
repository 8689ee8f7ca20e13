using UnityEngine;

/// <summary>
/// The boss: a big block that throws trash each turn and loses a life only when an item of the
/// level's boss type flies into it (FlyingPieceToBlockBigBossUI), not from matches or combos.
/// </summary>
public class BlockBigBoss : BlockTrash
{
	public const ItemType TYPE_GENERATE_ITEM = ItemType.ITEM_TRASH_1;

	public static BlockBigBoss BLOCK_BIG_BOSS;

	public override void Init(int life = 1, Transform parent = null)
	{
		base.Init(life, parent);
		BLOCK_BIG_BOSS = this;
	}

	protected override bool IsHitByMatch(int itemType)
	{
		return false;
	}

	public override bool CanClickByBoosterHummer()
	{
		return false;
	}

	public override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
	{
		if (whoDestroyMeType != WhoDestroyMeType.NONE)
		{
			return false;
		}
		bool destroyed = base.DestroyGamePiece(cell, whoDestroyMeType, direction);
		Match3Manager.Instance.UpdateBigBlockBossSliderUI(destroyed ? 0f : (float)LifeGameBoardPiece / Match3Manager.Instance.GameBoard.BossDataLife);
		return destroyed;
	}

	protected override void AddVictory()
	{
		BLOCK_BIG_BOSS = null;
		Match3Manager.Instance.AddVictoryBlockBigBoss();
	}
}
