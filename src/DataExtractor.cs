/// <summary>
/// The two databases of the game: the game DB (content, Assets/Data/game_db_1.bytes) and the user
/// DB (the player's progress, Assets/Data/user_db.bytes), both under persistentDataPath.
/// </summary>
public class DataExtractor
{
	private static DataExtractor m_Instance;

	public static DataExtractor Instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = new DataExtractor();
			return m_Instance;
		}
	}

	public IDBConnector SQLiteDBConnectorGameDB { get; private set; }
	public IDBConnector SQLiteDBConnectorUserDB { get; private set; }

	private DataExtractor()
	{
		SQLiteDBConnectorGameDB = new SQLiteDBConnector("/Assets/Data/game_db_1.bytes", "/Assets/Data/game_db_1.bytes");
		SQLiteDBConnectorUserDB = new SQLiteDBConnector("/Assets/Data/user_db.bytes", "/SaveData/user_db.bytes");
	}
}
