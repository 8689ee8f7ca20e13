using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The level file: one XML document per level, read and written with XmlSerializer, with the cells
/// and lists in the forms GameData.cs defines. Files are LEVEL_PATH + LEVEL_NAME + number +
/// LEVEL_EXTENSION; the three-steps event levels lie in a sub folder of LEVEL_PATH. The shared
/// instance is created on first use; assigning null drops it.
/// </summary>
[XmlRoot("Level")]
public class LevelDescription
{
	public const string LEVEL_NAME = "Level_";
	public const string LEVEL_EXTENSION = ".xml";
	public const int LEVEL_TEMP_FILE = 100000;
	public const int MIN_MOVE_LIMIT = 5;
	public const string PLAYER_PREFS_EDITOR_LEVEL_STRING = "PlayerPrefsEditorLevel";
	public const string PLAYER_PREFS_RESTART_CURRENT_LEVEL = "PlayerPrefsRestartCurrentLevel";

	private const string PLAYER_PREFS_SELECTED_LEVEL = "Selected_Match3_Level";
	private const string GAME_EVENT_THREE_STEPS_FOLDER = "GameEventThreeSteps/";

	/// <summary>
	/// Levels ship under StreamingAssets (beside the bundle folder Assets, which is scanned for
	/// unique file names), and the editor saves its files there too.
	/// </summary>
	public static string LEVEL_PATH { get { return Application.streamingAssetsPath + "/Levels/"; } }

	/// <summary>
	/// Number of the level loaded last.
	/// </summary>
	public static int CURRENT_LEVEL_ID;

	private static LevelDescription m_Instance;
	private static XmlSerializer m_Serializer;

	private bool m_IsGameEventThreeStep;
	private int m_GameEventLevel;

	[XmlAttribute("GameType")]
	public GameType gameType;
	[XmlAttribute("MoveLimit")]
	public int moveLimit = MIN_MOVE_LIMIT;
	[XmlAttribute("LevelDifficult")]
	public LevelDifficultType levelDifficult;
	[XmlAttribute("AdditionalChargeSpeed")]
	public int additionalChargeSpeed;
	[XmlAttribute("IngredientChance")]
	public int ingredientChance;
	[XmlAttribute("MaxIngredientCount")]
	public int maxIngredientCount;
	[XmlAttribute("ItemExplosionChance")]
	public int itemExplosionChance;
	[XmlAttribute("MaxItemExplosionCount")]
	public int maxItemExplosionCount;
	[XmlAttribute("PathTargetType")]
	public PathTargetType pathTargetType;

	/// <summary>
	/// Cells by row, then column: cells[row][column].
	/// </summary>
	[XmlArray("Cells"), XmlArrayItem("Row"), XmlArrayItem("Cell", NestingLevel = 1)]
	public GameBoardCellData[][] cells;
	[XmlArray("SpawnItems"), XmlArrayItem("Item")]
	public List<ItemProbabilityData> spawnItems = new List<ItemProbabilityData>();
	[XmlArray("SpawnIngredients"), XmlArrayItem("Ingredient")]
	public List<IngredientProbabilityData> spawnIngredients = new List<IngredientProbabilityData>();
	[XmlArray("SpawnItemExplosions"), XmlArrayItem("ItemExplosion")]
	public List<ItemExplosionProbabilityData> spawnItemExplosions = new List<ItemExplosionProbabilityData>();
	[XmlArray("Bosses"), XmlArrayItem("Boss")]
	public List<BossData> bosses = new List<BossData>();
	[XmlArray("Victory"), XmlArrayItem("Goal")]
	public List<VictoryData> victory = new List<VictoryData>();
	[XmlArray("WalkerPath"), XmlArrayItem("Cell")]
	public List<PathCell> walkerPath = new List<PathCell>();
	[XmlArray("Treasures"), XmlArrayItem("Variant")]
	public List<TreasureVariantSet> treasures = new List<TreasureVariantSet>();

	public static LevelDescription Instance
	{
		get { return m_Instance ?? (m_Instance = new LevelDescription()); }
		set { m_Instance = value; }
	}

	public GameType GameType { get { return gameType; } }
	public int MoveLimit { get { return moveLimit; } }
	public LevelDifficultType LevelDifficult { get { return levelDifficult; } }
	public int AdditionalChargeSpeed { get { return additionalChargeSpeed; } }
	public int IngredientChance { get { return ingredientChance; } }
	public int MaxIngredientCount { get { return maxIngredientCount; } }
	public int ItemExplosionChance { get { return itemExplosionChance; } }
	public int MaxItemExplosionCount { get { return maxItemExplosionCount; } }
	public PathTargetType PathTargetType { get { return pathTargetType; } }

	private static XmlSerializer Serializer
	{
		get { return m_Serializer ?? (m_Serializer = new XmlSerializer(typeof(LevelDescription))); }
	}

	private static string GetLevelPath(int number)
	{
		return LEVEL_PATH + LEVEL_NAME + number + LEVEL_EXTENSION;
	}

	private static string GetGameEventLevelPath(int number)
	{
		return LEVEL_PATH + GAME_EVENT_THREE_STEPS_FOLDER + LEVEL_NAME + number + LEVEL_EXTENSION;
	}

	private static int GetGameEventLevelNumber()
	{
		return GameEventThreeStepsManager.GameEventThreeStepsCurrentStep + 1;
	}

	/// <summary>
	/// Replaces the shared instance by the file read. A level past the last file (the start button
	/// then offers the level list) gives an empty level.
	/// </summary>
	private static LevelDescription Load(string path)
	{
		if (!File.Exists(path))
		{
			return Instance = new LevelDescription();
		}
		using (FileStream stream = File.OpenRead(path))
		{
			return Instance = (LevelDescription)Serializer.Deserialize(stream);
		}
	}

	private void Save(string path)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
		namespaces.Add(string.Empty, string.Empty);
		using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
		{
			Serializer.Serialize(writer, this, namespaces);
		}
	}

	/// <summary>
	/// Loads the level to play: the editor's level when played from the editor, the current step's
	/// level of the three-steps event, else Profile.current_level, or the level picked from the list
	/// ("Selected_Match3_Level") once current_level is past the last level file.
	/// </summary>
	public void LoadLevel(bool isGameEventThreeSteps)
	{
		int editorLevel = PlayerPrefs.GetInt(PLAYER_PREFS_EDITOR_LEVEL_STRING, 0);
		if (editorLevel > 0)
		{
			CURRENT_LEVEL_ID = editorLevel;
			Load(GetLevelPath(editorLevel));
			return;
		}
		if (isGameEventThreeSteps)
		{
			int eventLevel = GetGameEventLevelNumber();
			CURRENT_LEVEL_ID = eventLevel;
			LevelDescription level = Load(GetGameEventLevelPath(eventLevel));
			level.m_IsGameEventThreeStep = true;
			level.m_GameEventLevel = eventLevel;
			return;
		}
		int number = Profile.GetProfileModel.current_level;
		int selected;
		if (!File.Exists(GetLevelPath(number)) && int.TryParse(PlayerPrefsRequest.GetString(PLAYER_PREFS_SELECTED_LEVEL), out selected))
		{
			number = selected;
		}
		CURRENT_LEVEL_ID = number;
		Load(GetLevelPath(number));
	}

	public bool IsLevelExist()
	{
		return File.Exists(GetLevelPath(Profile.GetProfileModel.current_level));
	}

	public bool IsLevelGameEventThreeStepsExist()
	{
		return File.Exists(GetGameEventLevelPath(GetGameEventLevelNumber()));
	}

	public bool IsLevelGameEventThreeStep()
	{
		return m_IsGameEventThreeStep;
	}

	public int GetCurrentLoadedSimpleGameEventLevel()
	{
		return m_GameEventLevel;
	}

	public void LoadEditorTempLevel()
	{
		LoadEditorLevel(LEVEL_NAME + LEVEL_TEMP_FILE);
	}

	public void LoadEditorLevel(string fileName)
	{
		Load(LEVEL_PATH + fileName + LEVEL_EXTENSION);
	}

	/// <summary>
	/// A new level: every cell exists and fills on start, the top row spawns, five colours spawn.
	/// </summary>
	public void CreateEmptyTempLevel(GameType type)
	{
		gameType = type;
		cells = new GameBoardCellData[GameBoard.MAX_ROW][];
		for (int row = 0; row < GameBoard.MAX_ROW; row++)
		{
			cells[row] = new GameBoardCellData[GameBoard.MAX_COLUMN];
			for (int col = 0; col < GameBoard.MAX_COLUMN; col++)
			{
				cells[row][col] = GenerateDefaultCellData();
				cells[row][col].isSpawn = row == 0;
			}
		}
		for (int i = (int)ItemType.ITEM_1; i <= (int)ItemType.ITEM_5; i++)
		{
			spawnItems.Add(new ItemProbabilityData((ItemType)i, 20));
		}
	}

	public void SaveEmptyEditorLevel(string levelName)
	{
		Save(LEVEL_PATH + levelName + LEVEL_EXTENSION);
	}

	/// <summary>
	/// Takes the board the editor shows and writes it as the level levelName.
	/// </summary>
	public void SaveEditorLevel(EditorGameBoard board, string levelName)
	{
		GameBoardCellData[,] cellData = board.GetCellData();
		cells = new GameBoardCellData[GameBoard.MAX_ROW][];
		for (int row = 0; row < GameBoard.MAX_ROW; row++)
		{
			cells[row] = new GameBoardCellData[GameBoard.MAX_COLUMN];
			for (int col = 0; col < GameBoard.MAX_COLUMN; col++)
			{
				cells[row][col] = cellData[col, row];
			}
		}
		moveLimit = board.StartMoveLimit;
		additionalChargeSpeed = board.AdditionalChargeSpeed;
		levelDifficult = board.LevelDifficult;
		ingredientChance = board.IngredientChance;
		maxIngredientCount = board.MaxIngredientCount;
		itemExplosionChance = board.ItemExplosionChance;
		maxItemExplosionCount = board.MaxItemExplosionCount;
		pathTargetType = board.PathTargetType;
		spawnItems = board.GetListSpawnItems();
		spawnIngredients = board.GetListSpawnIngredients();
		spawnItemExplosions = board.GetListSpawnItemExplosion();
		bosses = board.GetBossData();
		victory = board.GetVictoryData();
		walkerPath = board.GetListItemWalkerPath();
		treasures = new List<TreasureVariantSet>();
		List<List<TreasureData>> variants = new List<List<TreasureData>>();
		foreach (List<TreasureData> variant in board.GetListTreasure())
		{
			TreasureVariantSet set = new TreasureVariantSet(variants);
			foreach (TreasureData treasure in variant)
			{
				set.Add(treasure.type, treasure.column, treasure.row);
			}
			treasures.Add(set);
		}
		Save(LEVEL_PATH + levelName + LEVEL_EXTENSION);
	}

	public GameBoardCellData GenerateDefaultCellData()
	{
		GameBoardCellData data = new GameBoardCellData();
		data.isExist = true;
		data.canFillOnStart = true;
		return data;
	}

	/// <summary>
	/// A cell outside the stored rows is a missing cell.
	/// </summary>
	public GameBoardCellData GetCellType(int column, int row)
	{
		if (cells != null && row < cells.Length && cells[row] != null && column < cells[row].Length && cells[row][column] != null)
		{
			return cells[row][column];
		}
		return new GameBoardCellData();
	}

	public void SetPathTargetTypeFromEditor(PathTargetType type)
	{
		pathTargetType = type;
	}

	public List<ItemProbabilityData> GetSpawnItemsProbabilityData()
	{
		return spawnItems;
	}

	/// <summary>
	/// The plain colours (ITEM_1 to ITEM_6) the level spawns.
	/// </summary>
	public List<int> GetSimpleSpawnItemsType()
	{
		List<int> types = new List<int>();
		foreach (ItemProbabilityData data in spawnItems)
		{
			if (data.probability > 0 && data.type >= ItemType.ITEM_1 && data.type <= ItemType.ITEM_6)
			{
				types.Add((int)data.type);
			}
		}
		return types;
	}

	public List<IngredientProbabilityData> GetSpawnIngredientsProbabilityData()
	{
		return spawnIngredients;
	}

	public List<ItemExplosionProbabilityData> GetSpawnItemExplosionProbabilityData()
	{
		return spawnItemExplosions;
	}

	public List<BossData> GetBossData()
	{
		return bosses;
	}

	public List<VictoryData> GetVictoryData()
	{
		return victory;
	}

	public List<PathCell> GetItemWalkerPath()
	{
		return walkerPath;
	}

	public List<List<TreasureData>> GetTreasures()
	{
		return treasures.ConvertAll(set => set.m_ListTreasuresCells);
	}
}
