/*
 * Runs the match-3 level editor screen: it wires the menu buttons, opens dialog prefabs, loads and
 * saves level files, checks a level before it is saved or played, and keeps side panels in step
 * with the board being edited. Start attaches every button and field listener and, when the editor
 * is entered again from the game scene, reloads the temporary level that PlayLevel wrote. Most
 * actions need Match3Manager.Instance.GameBoard to exist, and cast it to EditorGameBoard to read
 * victory data, treasure variants, walker paths and spawn lists. The treasure-variant UI slots in
 * m_EditorTreasureVariant are indexed with the static EditorGameBoard.CURRENT_TREASURE_VARIANT, so
 * that list and the board's variant list must grow and shrink together. PlayerPrefs carries state
 * across scene loads: the hint toggle, the number of the level being played, and a flag telling
 * Start to reload the temporary file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Expects one copy in the scene, because Awake overwrites the static instance and a second copy
/// would replace the first as the value Instance returns.
/// </summary>
public class Match3Editor : MonoBehaviour
{
    /// <summary>
    /// Префаб диалога создания нового уровня
    /// </summary>
    #region m_CreateNewLevelDialogPrefab
    [Tooltip("Префаб диалога создания нового уровня")]
    [SerializeField]
    GameObject m_CreateNewLevelDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога загрузки сохранения уровня
    /// </summary>
    #region m_SaveLoadLevelDialogPrefab
    [Tooltip("Префаб диалога загрузки сохранения уровня")]
    [SerializeField]
    GameObject m_SaveLoadLevelDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога вопроса
    /// </summary>
    #region m_QuestionDialogPrefab
    [Tooltip("Префаб диалога вопроса")]
    [SerializeField]
    GameObject m_QuestionDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога инфо
    /// </summary>
    #region m_InfoDialogPrefab
    [Tooltip("Префаб диалога инфо")]
    [SerializeField]
    GameObject m_InfoDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога вибора айтемов и их вероятности выпадения, для генерации на уровне
    /// </summary>
    #region m_ItemSelectDialogPrefab
    [Tooltip("Префаб диалога вибора айтемов и их вероятности выпадения, для генерации на уровне")]
    [SerializeField]
    GameObject m_ItemSelectDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога выбора ингредиентов и их вероятности выпадения, для генерации на уровне
    /// </summary>
    #region m_IngredientSelectDialogPrefab
    [Tooltip("Префаб диалога выбора ингредиентов и их вероятности выпадения, для генерации на уровне")]
    [SerializeField]
    GameObject m_IngredientSelectDialogPrefab = null;
    #endregion

    #region m_ItemExplosionSelectDialogPrefab
    /// <summary>
    /// Prefab opened by CreateItemExplosionSelectDialog; its root must carry a
    /// SelectItemExplosionDialog component, because the GetComponent result is used with no null
    /// check.
    /// </summary>
    [SerializeField]
    GameObject m_ItemExplosionSelectDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога выбора цели пути
    /// </summary>
    #region m_PathTargetSelectDialogPrefab
    [Tooltip("Префаб диалога выбора цели пути")]
    [SerializeField]
    GameObject m_PathTargetSelectDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога выбора условий победы
    /// </summary>
    #region m_VictoryConditionDialogPrefab
    [Tooltip("Префаб диалога выбора условий победы")]
    [SerializeField]
    GameObject m_VictoryConditionDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога лимита ходов на уровне
    /// </summary>
    #region m_MoveLimitDialogPrefab
    [Tooltip("Префаб диалога лимита ходов на уровне")]
    [SerializeField]
    GameObject m_MoveLimitDialogPrefab = null;
    #endregion

    /// <summary>
    /// Префаб диалога выбора сложности уровня
    /// </summary>
    #region m_LevelDifficultDialogPrefab
    [Tooltip("Префаб диалога выбора сложности уровня")]
    [SerializeField]
    GameObject m_LevelDifficulDialogPrefab = null;
    #endregion

    #region m_ChargedItemPrefab
    /// <summary>
    /// Prefab opened by CreateChargedItemDialog; its root must carry a ChargedItemDialog component,
    /// which is initialized right after instantiation with no null check.
    /// </summary>
    [SerializeField]
    GameObject m_ChargedItemDialogPrefab = null;
    #endregion

    #region m_BossDialogPrefab
    /// <summary>
    /// Prefab opened by CreateBossDialog; its root must carry a BossDialog component, because
    /// Initialization is called on it directly.
    /// </summary>
    [SerializeField]
    GameObject m_BossDialogPrefab = null;
    #endregion

    /// <summary>
    /// Поле ввода номера уровня
    /// </summary>
    #region m_LevelNameInputField
    [Tooltip("Поле ввода номера уровня")]
    [SerializeField]
    InputField m_LevelNameInputField = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку играть
    /// </summary>
    #region m_PlayButtonMainMenu
    [Tooltip("Ссылка на кнопку играть")]
    [SerializeField]
    Button m_PlayButtonMainMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку создать новый уровень
    /// </summary>
    #region m_NewButtonMainMenu
    [Tooltip("Ссылка на кнопку создать новый уровень")]
    [SerializeField]
    Button m_NewButtonMainMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку загрузить уровень
    /// </summary>
    #region m_LoadButtonMainMenu
    [Tooltip("Ссылка на кнопку загрузить уровень")]
    [SerializeField]
    Button m_LoadButtonMainMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку сохранить уровень
    /// </summary>
    #region m_SaveButtonMainMenu
    [Tooltip("Ссылка на кнопку сохранить уровень")]
    [SerializeField]
    Button m_SaveButtonMainMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку показать диалог выбора айтемов для генерации
    /// </summary>
    #region m_ItemSelectButtonDialogMenu
    [Tooltip("Ссылка на кнопку показать диалог выбора айтемов для генерации")]
    [SerializeField]
    Button m_ItemSelectButtonDialogMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку показать диалог выбора ингредиентов для генерации
    /// </summary>
    #region m_IngredientSelectButtonDialogMenu
    [Tooltip("Ссылка на кнопку показать диалог выбора ингредиентов для генерации")]
    [SerializeField]
    Button m_IngredientSelectButtonDialogMenu = null;
    #endregion

    #region m_ItemExplosionSelectButtonDialogMenu
    /// <summary>
    /// Start attaches CreateItemExplosionSelectDialog to this button, so it does nothing until a
    /// board exists.
    /// </summary>
    [SerializeField]
    Button m_ItemExplosionSelectButtonDialogMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку показать диалог выбора цели пути
    /// </summary>
    #region m_PathTargetSelectButtonDialogMenu
    [Tooltip("Ссылка на кнопку показать диалог выбора цели пути")]
    [SerializeField]
    Button m_PathTargetSelectButtonDialogMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на выбор сожности уровня
    /// </summary>
    #region m_LevelDifficultButtonDialog
    [Tooltip("Ссылка на выбор сожности уровня")]
    [SerializeField]
    Button m_LevelDifficultButtonDialog = null;
    #endregion

    #region m_ChargedItemButtonDialog
    /// <summary>
    /// Start attaches CreateChargedItemDialog to this button; the dialog opens only when the board
    /// exists.
    /// </summary>
    [SerializeField]
    Button m_ChargedItemButtonDialog = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку показать диалог лимита ходов игры
    /// </summary>
    #region m_MoveLimitButtonDialogMenu
    [Tooltip("Ссылка на кнопку показать диалог лимита ходов игры")]
    [SerializeField]
    Button m_MoveLimitButtonDialogMenu = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку показать диалог условий победы
    /// </summary>
    #region m_VictoryConditionButtonDialogMenu
    [Tooltip("Ссылка на кнопку показать диалог условий победы")]
    [SerializeField]
    Button m_VictoryConditionButtonDialogMenu = null;
    #endregion

    #region m_BossButtonDialog
    /// <summary>
    /// Start attaches CreateBossDialog to this button; the dialog opens only when the board exists.
    /// </summary>
    [SerializeField]
    Button m_BossButtonDialog = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку в редакторе входящего портала
    /// </summary>
    #region m_PortalIn
    [Tooltip("Ссылка на кнопку в редакторе входящего портала")]
    [SerializeField]
    GameObject m_PortalIn = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку в редакторе выходящего портала
    /// </summary>
    #region m_PortalOut
    [Tooltip("Ссылка на кнопку в редакторе выходящего портала")]
    [SerializeField]
    GameObject m_PortalOut = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку создать вариант сокровища
    /// </summary>
    #region m_CreateTreasureVariantButton
    [Tooltip("Ссылка на кнопку создать вариант сокровища")]
    [SerializeField]
    Button m_CreateTreasureVariantButton = null;
    #endregion

    /// <summary>
    /// Ссылка на кнопку удалить вариант сокровища
    /// </summary>
    #region m_DeleteLastVariantTreasureButton
    [Tooltip("Ссылка на кнопку удалить вариант сокровища")]
    [SerializeField]
    Button m_DeleteLastVariantTreasureButton = null;
    #endregion

    /// <summary>
    /// Ссылка на трансформ для создания варианта сокровища
    /// </summary>
    #region m_TransformPanelForSlotTreasure
    [Tooltip("Ссылка на трансформ для создания варианта сокровища")]
    [SerializeField]
    Transform m_TransformPanelForSlotTreasure = null;
    #endregion

    /// <summary>
    /// Ссылка на префаб создания варианта сокровища
    /// </summary>
    #region m_Slot_VariantTreasurePrefab
    [Tooltip("Ссылка на префаб создания варианта сокровища")]
    [SerializeField]
    Image m_Slot_VariantTreasurePrefab = null;
    #endregion

    /// <summary>
    /// Ссылка на панель содержащую айтемы для ее обхода и включения айтемов доступных на уровне
    /// </summary>
    #region m_ItemPanel
    [Tooltip("Ссылка на панель содержащую айтемы для ее обхода и включения айтемов доступных на уровне")]
    [SerializeField]
    Image m_ItemPanel = null;
    #endregion

    /// <summary>
    /// Ссылка на панель содержащую ингредиентов для ее обхода и включения ингредиентов доступных на уровне
    /// </summary>
    #region m_IngredientPanel
    [Tooltip("Ссылка на панель содержащую ингредиентов для ее обхода и включения ингредиентов доступных на уровне")]
    [SerializeField]
    Image m_IngredientPanel = null;
    #endregion

    /// <summary>
    /// Hint switch whose state is stored as 1 or 0 under the PlayerPrefs key
    /// "PlayerPrefsM3EditorHint"; Awake restores it and OnHintToggle writes it back on every
    /// change.
    /// </summary>
    [SerializeField]
    private Toggle m_ToggleHint = null;

    #region PLAYER_PREFS_CURRENT_LEVEL_EDITOR_STRING
    /// <summary>
    /// PlayerPrefs key holding only the number part of the level name sent to play mode; PlayLevel
    /// writes it and Start reads it to rebuild the name field after returning, defaulting to 0 when
    /// the key is missing.
    /// </summary>
    private static readonly string PLAYER_PREFS_CURRENT_LEVEL_EDITOR_STRING = "CurrentLevelEditor";
    #endregion

    /// <summary>
    /// Backing field for Instance, assigned in Awake; it stays null until this component has woken.
    /// </summary>
    private static Match3Editor m_Instance = null;

    // текущий кладомый на поле элемент из редактора
    public static GameBoardPieceInstanceEditor CurrentGameBoardPieceEditor;
    /// <summary>
    /// Palette pieces registered through AddGameBoardPiece; ResetEditorCanvasGameBoardPiece walks
    /// this list to switch every piece off, and nothing in this class removes entries from it.
    /// </summary>
    private List<EditorGameBoardPiece> m_GameBoardPieceEditorList = new List<EditorGameBoardPiece>();

    // работа с вариантом сокровища
    // создание сокровища через редактор трансформов и назначения им типов для редактирования уровня
    private List<EditorTreasureVariant> m_EditorTreasureVariant = new List<EditorTreasureVariant>();

#region методы
    /// <summary>
    /// Gives other editor objects a static way to reach this component; callers that run before
    /// Awake get null.
    /// </summary>
    public static Match3Editor Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Sets the singleton and restores the hint toggle before Start adds its listeners, so this
    /// restore does not fire OnHintToggle and write the same value back.
    /// </summary>
    private void Awake()
    {
        m_Instance = this;
        // Only a stored 1 switches the hint on; a missing key reads as 0 and leaves it off.
        m_ToggleHint.isOn = PlayerPrefs.GetInt("PlayerPrefsM3EditorHint", 0) == 1;
    }

    /// <summary>
    /// Wires every UI control once, then handles a return from the game scene; the listeners must
    /// exist before LoadLevel runs so the restored level behaves like one loaded by hand.
    /// </summary>
    private void Start()
    {
        // Each AddListener adds one more callback, so running this wiring a second time would make
        // each click run its handler twice.
        m_PlayButtonMainMenu.onClick.AddListener(PlayLevel);
        m_NewButtonMainMenu.onClick.AddListener(CreateNewLevelDialog);
        m_LoadButtonMainMenu.onClick.AddListener(CreateLoadLevelDialog);
        m_SaveButtonMainMenu.onClick.AddListener(CreateSaveLevelDialog);

        m_ItemSelectButtonDialogMenu.onClick.AddListener(CreateItemSelectDialog);

        m_IngredientSelectButtonDialogMenu.onClick.AddListener(CreateIngredientSelectDialog);

        m_ItemExplosionSelectButtonDialogMenu.onClick.AddListener(CreateItemExplosionSelectDialog);

        m_PathTargetSelectButtonDialogMenu.onClick.AddListener(CreatePathTargetSelectDialog);

        m_LevelDifficultButtonDialog.onClick.AddListener(CreateLevelDifficultDialog);

        m_ChargedItemButtonDialog.onClick.AddListener(CreateChargedItemDialog);

        m_MoveLimitButtonDialogMenu.onClick.AddListener(CreateMoveLimitDialog);
        m_VictoryConditionButtonDialogMenu.onClick.AddListener(CreateVictoryConditionDialog);
        m_BossButtonDialog.onClick.AddListener(CreateBossDialog);

        // onEndEdit passes the typed string, but the lambda ignores it and hands over the field
        // itself, because OnLevelNameEndEdit reads the text and writes a corrected version back
        // into the same field.
        m_LevelNameInputField.onEndEdit.AddListener((string a) => { OnLevelNameEndEdit(m_LevelNameInputField); });

        m_CreateTreasureVariantButton.onClick.AddListener(CreateTreasureVariant);
        m_DeleteLastVariantTreasureButton.onClick.AddListener(DeleteTreasureVariant);

        // The lambda drops the bool from the event and passes the toggle, so OnHintToggle reads
        // isOn itself.
        m_ToggleHint.onValueChanged.AddListener((bool a) => { OnHintToggle(m_ToggleHint); });

        // если нажали на кнопку edit из main scene
        if (PlayerPrefs.GetInt(LevelDescription.PLAYER_PREFS_EDITOR_LEVEL_STRING, 0) > 0)
        {
            // A value above zero under the editor-level key means PlayLevel sent the user to play
            // mode, so the temporary level it saved is reloaded here; LoadLevel expects the name
            // without path or extension.
            LoadLevel(LevelDescription.LEVEL_NAME + LevelDescription.LEVEL_TEMP_FILE);
            // Clears the flag right away so that the next entry into this scene, for example from
            // elsewhere, starts without reloading the temporary level.
            PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_EDITOR_LEVEL_STRING, 0);
            // Rebuilds the visible level name from the stored number: a stored 12 shows LEVEL_NAME
            // followed by "12", replacing the temporary file name that LoadLevel just wrote into
            // the field.
            m_LevelNameInputField.text = LevelDescription.LEVEL_NAME + PlayerPrefs.GetInt(PLAYER_PREFS_CURRENT_LEVEL_EDITOR_STRING, 0);
        }
    }

    /// <summary>
    /// The parameter has the same name as the field and hides it; Start always passes that same
    /// toggle, so both refer to one object.
    /// </summary>
    private void OnHintToggle(Toggle m_ToggleHint)
    {
        if (m_ToggleHint.isOn)
        {
            PlayerPrefs.SetInt("PlayerPrefsM3EditorHint", 1);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerPrefsM3EditorHint", 0);
        }
    }

    /// <summary>
    /// Нажатие кнопки Play
    /// </summary>
    private void PlayLevel()
    {
        // With no level name there is no number to store, so nothing happens and no message is
        // shown.
        if (m_LevelNameInputField.text != string.Empty)
        {
            // A Unity object tests false when null or destroyed, so with no board loaded the click
            // is ignored.
            if (!Match3Manager.Instance.GameBoard)
                return;
            // CantSaveFile shows its own info dialog on failure, so returning here is the whole
            // error path.
            if (CantSaveFile())
                return;

            // для корректной инициализации сцены
            ResetEditorCanvasGameBoardPiece();
            // Clears the selected palette piece and puts the portal buttons back to the portal-in
            // state before the scene change, so the editor opens in a neutral state when it
            // returns.
            ResetUIPortalButtons();

            // сохраняем в playerprefs текущий редактированный уровнем
            string fileName = m_LevelNameInputField.text.Replace(LevelDescription.LEVEL_NAME, string.Empty);
            // Removes LEVEL_NAME from the field text and parses the rest: LEVEL_NAME followed by
            // "7" gives 7. This relies on OnLevelNameEndEdit having reduced the field to
            // LEVEL_NAME plus digits.
            PlayerPrefs.SetInt(PLAYER_PREFS_CURRENT_LEVEL_EDITOR_STRING, int.Parse(fileName));

            // Full path of the temporary level file: LEVEL_PATH + LEVEL_NAME + LEVEL_TEMP_FILE +
            // LEVEL_EXTENSION, the same name CreateEmptyLevel and the reload in Start use.
            string pathWithName = LevelDescription.LEVEL_PATH + LevelDescription.LEVEL_NAME + LevelDescription.LEVEL_TEMP_FILE + LevelDescription.LEVEL_EXTENSION;
            // удаляем шаблон уровня
            DeleteFile(pathWithName);

            // сохраняем текущий редактированный уровень
            Match3Manager.Instance.SaveLevelFromEditor(LevelDescription.LEVEL_NAME + LevelDescription.LEVEL_TEMP_FILE);
            // Stores LEVEL_TEMP_FILE under the editor-level key; Start tests this key for a value
            // above zero when the editor scene loads again.
            PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_EDITOR_LEVEL_STRING, LevelDescription.LEVEL_TEMP_FILE);

            // The board was saved to the temporary file just above, so the game scene is loaded
            // only after the level is on disk.
            SceneManager.LoadScene(Match3Manager.MATCH3_SCENE_NAME);
        } 
    }

    /// <summary>
    /// Нажатие кнопки New
    /// </summary>
    private void CreateNewLevelDialog()
    {
        // Creates the new-level dialog; the dialog calls CreateLevel with the chosen GameType when
        // the user confirms.
        GameObject createNewLevelDialogObject = Instantiate(m_CreateNewLevelDialogPrefab) as GameObject;
        // Hands CreateLevel over as the confirm callback, so nothing changes in the editor until
        // the dialog calls it.
        createNewLevelDialogObject.GetComponent<CreateNewLevelDialog>().Initialization(CreateLevel);
    }

    /// <summary>
    /// Создание пустого уровня
    /// </summary>
    private void CreateEmptyLevel(GameType gameType)
    {
        // для корректной инициализации сцены
        ResetEditorCanvasGameBoardPiece();
        // Destroys the treasure-variant slots from the previous level so m_EditorTreasureVariant
        // starts empty, in step with a new level that has no variants.
        DestroyAllUITreasureVariant();
        // A new level has no portals yet, so the portal-in button is shown again and portal-out is
        // hidden.
        ResetUIPortalButtons();
        // сбрасываем уровень
        LevelDescription.Instance = null;
        // сохраняем уровень
        string pathWithName = LevelDescription.LEVEL_PATH + LevelDescription.LEVEL_NAME + LevelDescription.LEVEL_TEMP_FILE + LevelDescription.LEVEL_EXTENSION;
        // Runs right after Instance was set to null, so it works on whatever
        // LevelDescription.Instance now returns and not on the previous level's description.
        LevelDescription.Instance.CreateEmptyTempLevel(gameType);
        // удаляем существующий файл с именем уровня
        DeleteFile(pathWithName);
        // сохраняем уровень в playerprefs для дальнейшей работы в редакторе уровней
        LevelDescription.Instance.SaveEmptyEditorLevel(LevelDescription.LEVEL_NAME + LevelDescription.LEVEL_TEMP_FILE);
        // Shows the temporary name in the field, so SetLevelNameForSaveLoadLevelDialog pre-fills
        // it until the user types a real level number.
        m_LevelNameInputField.text = LevelDescription.LEVEL_NAME + LevelDescription.LEVEL_TEMP_FILE;
    }

    /// <summary>
    /// Создание уровня из диалога
    /// </summary>
    private void CreateLevel(GameType gameType)
    {
        // The empty level must be written first, because InitEditor then builds the editor board
        // from that state.
        CreateEmptyLevel(gameType);
        // Passes an empty file name, unlike LoadLevel, which passes the chosen name.
        Match3Manager.Instance.InitEditor(string.Empty);
    }

    /// <summary>
    /// Нажатие кнопки Load
    /// </summary>
    private void CreateLoadLevelDialog()
    {
        // Opens the shared save/load dialog in load mode.
        GameObject saveLoadLevelDialogObject = Instantiate(m_SaveLoadLevelDialogPrefab) as GameObject;
        // The dialog lists files under LEVEL_PATH with the filter "*.*"; confirming calls
        // LoadLevel with the chosen name and the dialog's edit action calls EditFile with
        // LOAD_DIALOG.
        saveLoadLevelDialogObject.GetComponent<SaveLoadLevelDialog>().Initialization(SaveLoadDialogID.LOAD_DIALOG, "Load level:", "Load", LevelDescription.LEVEL_PATH, "*.*", LoadLevel, EditFile);
        // Pre-selects the level now being edited, when there is one.
        SetLevelNameForSaveLoadLevelDialog(saveLoadLevelDialogObject.GetComponent<SaveLoadLevelDialog>());
    }

    /// <summary>
    /// Загрузка уровня
    /// </summary>
    /// <param name="fileName"></param>
    private void LoadLevel(string fileName)
    {
        // для корректной инициализации сцены
        ResetEditorCanvasGameBoardPiece();
        // Resets the palette and portal buttons before checking the file, so they are reset even
        // when the file turns out to be missing.
        ResetUIPortalButtons();

        // Trims the name before building the path: "  Level3 " is looked up as LEVEL_PATH +
        // "Level3" + LEVEL_EXTENSION.
        string pathWithName = LevelDescription.LEVEL_PATH + fileName.Trim() + LevelDescription.LEVEL_EXTENSION;
        if (File.Exists(pathWithName))
        {
            // Old treasure slots are destroyed only once the file is known to exist, so a failed
            // load leaves the current level's slots in place.
            DestroyAllUITreasureVariant();
            // Puts the trimmed name in the field, so a later Save or Play uses that level's name.
            m_LevelNameInputField.text = fileName.Trim();
            // Builds the editor board from the loaded file.
            Match3Manager.Instance.InitEditor(fileName);
        }
        else
        {
            // Message for a missing file, showing the full path that was checked in bold.
            string infoText = "File \n<b>" + pathWithName + "</b>\n not found.";
            GameObject infoDialogObject = Instantiate(m_InfoDialogPrefab) as GameObject;
            // The info dialog's callback reopens the load dialog, so the user can pick another
            // file at once.
            infoDialogObject.GetComponent<InfoDialog>().Initialization(infoText, CreateLoadLevelDialog);
        }
    }

    /// <summary>
    /// Нажатие кнопки Save
    /// </summary>
    private void CreateSaveLevelDialog()
    {
        // Saving needs a board to save, so the click is ignored until a level is created or
        // loaded.
        if(!Match3Manager.Instance.GameBoard) return; // если не создана окружение уровня

        // Opens the same dialog prefab as Load, in save mode.
        GameObject saveLoadLevelDialogObject = Instantiate(m_SaveLoadLevelDialogPrefab) as GameObject;
        // Confirming calls SaveLevel with the typed name; the dialog's edit action calls EditFile
        // with SAVE_DIALOG, so that path reopens the save dialog afterwards.
        saveLoadLevelDialogObject.GetComponent<SaveLoadLevelDialog>().Initialization(SaveLoadDialogID.SAVE_DIALOG, "Save level:", "Save", LevelDescription.LEVEL_PATH, "*.*", SaveLevel, EditFile);
        // Pre-fills the current level name so saving again under the same name needs no typing.
        SetLevelNameForSaveLoadLevelDialog(saveLoadLevelDialogObject.GetComponent<SaveLoadLevelDialog>());
    }

    /// <summary>
    /// Нажатие кнопки ItemSelectDialogPrefab
    /// </summary>
    private void CreateItemSelectDialog()
    {
        // Each dialog opener returns without a message when no board exists, since the dialogs
        // change data on the current board.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject selectItemDialogObject = Instantiate(m_ItemSelectDialogPrefab) as GameObject;
        // Initialization takes no arguments here; the dialog gets no board or callback from this
        // class.
        selectItemDialogObject.GetComponent<SelectItemDialog>().Initialization();
    }

    /// <summary>
    /// Нажатие кнопки IngredientSelectDialogPrefab
    /// </summary>
    private void CreateIngredientSelectDialog()
    {
        // Same board check as the other dialog openers.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject selectIngredientDialogObject = Instantiate(m_IngredientSelectDialogPrefab) as GameObject;
        // The ingredient dialog is opened without arguments, like the item dialog.
        selectIngredientDialogObject.GetComponent<SelectIngredientDialog>().Initialization();
    }

    /// <summary>
    /// Нажатие кнопки ItemExplosionSelectDialogPrefab
    /// </summary>
    private void CreateItemExplosionSelectDialog()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject selectItemExplosionDialogObject = Instantiate(m_ItemExplosionSelectDialogPrefab) as GameObject;
        selectItemExplosionDialogObject.GetComponent<SelectItemExplosionDialog>().Initialization();
    }

    /// <summary>
    /// Нажатие кнопки PathTargetSelectDialogPrefab
    /// </summary>
    private void CreatePathTargetSelectDialog()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject selectPathTargetDialogObject = Instantiate(m_PathTargetSelectDialogPrefab) as GameObject;
        selectPathTargetDialogObject.GetComponent<SelectPathTargetDialog>().Initialization();
    }

    /// <summary>
    /// Нажатие кнопки MoveLimitDialogPrefab
    /// </summary>
    private void CreateMoveLimitDialog()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject moveLimitDialogObject = Instantiate(m_MoveLimitDialogPrefab) as GameObject;
        moveLimitDialogObject.GetComponent<MoveLimitDialog>().Initialization();
    }

    /// <summary>
    /// Нажатие кнопки LevelDifficultDialog
    /// </summary>
    private void CreateLevelDifficultDialog()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject levelDifficulDialogObject = Instantiate(m_LevelDifficulDialogPrefab) as GameObject;
        // UpdateEditorLevelDifficult is the public method that recolors this object's Image to
        // match the board's difficulty.
        levelDifficulDialogObject.GetComponent<LevelDifficultDialog>().Initialization();
    }

    private void CreateChargedItemDialog()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject chargedItemDialogObject = Instantiate(m_ChargedItemDialogPrefab) as GameObject;
        chargedItemDialogObject.GetComponent<ChargedItemDialog>().Initialization();
    }


    /// <summary>
    /// Нажатие кнопки VictoryConditionDialogPrefab
    /// </summary>
    private void CreateVictoryConditionDialog()
    {
        // Ignored while no board is loaded; a victory condition is required, because CantSaveFile
        // rejects a level without one.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject victoryDialogObject = Instantiate(m_VictoryConditionDialogPrefab) as GameObject;
        victoryDialogObject.GetComponent<VictoryDialog>().Initialization();
    }

    /// <summary>
    /// Создание диалога с выбором босса
    /// </summary>
    private void CreateBossDialog()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;

        GameObject bossDialogObject = Instantiate(m_BossDialogPrefab) as GameObject;
        bossDialogObject.GetComponent<BossDialog>().Initialization();
    }

    /// <summary>
    /// Установка открытого уровня в диалоге
    /// </summary>
    private void SetLevelNameForSaveLoadLevelDialog(SaveLoadLevelDialog saveLoadLevelDialog)
    {
        // An empty field leaves the dialog's own default selection alone.
        if (m_LevelNameInputField.text != string.Empty)
        {
            saveLoadLevelDialog.SetLevelName(m_LevelNameInputField.text);
        }
    }

    /// <summary>
    /// Сохранение файла уровня
    /// </summary>
    /// <param name="fileName"></param>
    private void SaveLevel(string fileName)
    {
        // если уровень не заполнен корректно - выходим
        if (CantSaveFile())
            return;

        // Path of the target file, built from the trimmed name the same way LoadLevel builds it.
        string pathWithName = LevelDescription.LEVEL_PATH + fileName.Trim() + LevelDescription.LEVEL_EXTENSION;
        // An existing file is never overwritten without asking; the question dialog decides what
        // happens next.
        if (File.Exists(pathWithName))
        {
            // The field takes the new name even before the user answers, so it shows the chosen
            // name even if they pick No.
            m_LevelNameInputField.text = fileName.Trim();
            string questionText = "File \n<b>" + pathWithName + "</b>\n already exists. Do you want to replace it?";
            GameObject questionDialogObject = Instantiate(m_QuestionDialogPrefab) as GameObject;
            // Yes deletes the old file and calls SaveLevel again; on that second pass File.Exists
            // is false, so the level is checked again and saved. No reopens the save dialog.
            questionDialogObject.GetComponent<QuestionDialog>().Initialization(questionText,
                // Yes-action
                () => { DeleteFile(pathWithName); SaveLevel(fileName); },
                // No-action
                () => CreateSaveLevelDialog());
        }
        else
        {
            // Only reached when the file is absent, so the board is written to a new file under
            // the name exactly as given.
            Match3Manager.Instance.SaveLevelFromEditor(fileName);
        }
    }

    /// <summary>
    /// Удаление файла уровня
    /// </summary>
    /// <param name="pathWithName"></param>
    private void DeleteFile(string pathWithName)
    {
        // A missing file is skipped, so callers can delete without checking first.
        if (File.Exists(pathWithName))
        {
            File.Delete(pathWithName);
        }
    }

    /// <summary>
    /// Редактирование открытого или сохраняемого файла в диалоге
    /// </summary>
    /// <param name="dialogID"></param>
    /// <param name="fileName"></param>
    private void EditFile(SaveLoadDialogID dialogID, string fileName)
    {
        // Unlike LoadLevel and SaveLevel, the name is used untrimmed, so the file is found only
        // when the name matches exactly.
        string pathWithName = LevelDescription.LEVEL_PATH + fileName + LevelDescription.LEVEL_EXTENSION;
        // When the file does not exist, no dialog opens and nothing happens.
        if (File.Exists(pathWithName))
        {
            UnityAction action = null;
            // Picks which dialog to reopen afterwards, so the user returns to the dialog they came
            // from with its file list refreshed.
            switch (dialogID)
            {
                case SaveLoadDialogID.LOAD_DIALOG: action = CreateLoadLevelDialog; break;
                case SaveLoadDialogID.SAVE_DIALOG: action = CreateSaveLevelDialog; break;
            }

            // Asks before deleting, showing the full path in bold.
            string questionText = "Do you realy want delete file? \n<b>" + pathWithName + "</b>";
            GameObject questionDialogObject = Instantiate(m_QuestionDialogPrefab) as GameObject;
            // Yes deletes the file and then reopens the dialog; No only reopens it, so the user
            // returns to the same dialog either way.
            questionDialogObject.GetComponent<QuestionDialog>().Initialization(questionText,
                // Yes-action
                () => { DeleteFile(pathWithName); action(); },
                // No-action
                () => action());
        }
    }

    /// <summary>
    /// Если файл не удволетворяет условиям сохранения - диалог
    /// </summary>
    /// <returns></returns>
    private bool CantSaveFile()
    {
        // Checks run in a fixed order and stop at the first failure, showing one info dialog; a
        // level with no victory condition is rejected before anything else is looked at.
        if (((EditorGameBoard)Match3Manager.Instance.GameBoard).GameVictoryData.Count == 0)
        {
            string infoText = "Please add Victory condition";

            GameObject infoDialogObject = Instantiate(m_InfoDialogPrefab) as GameObject;
            infoDialogObject.GetComponent<InfoDialog>().Initialization(infoText);
            // Returns true to mean the level may not be saved; callers return at once.
            return true;
        }

        // Every treasure variant must hold the same number of treasures as the first one.
        if (((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListTreasure().Count > 0)
        {
            List<List<TreasureData>> lTreasure = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListTreasure();
            for (int i = 0; i < lTreasure.Count; i++)
            {
                // Compares each variant with variant 0: counts [3, 3, 2] fail at i = 2, while [2,
                // 2, 2] pass.
                if (lTreasure[0].Count != lTreasure[i].Count)
                {
                    string infoText = "Please add treasure to all treasure variants";

                    GameObject infoDialogObject = Instantiate(m_InfoDialogPrefab) as GameObject;
                    infoDialogObject.GetComponent<InfoDialog>().Initialization(infoText);
                    return true;
                }
            }
        }
        // A walker path is optional, but once started it needs at least four entries: a count of 0
        // or 4 and above passes, while 1 to 3 is rejected.
        if (((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListItemWalkerPath().Count > 0 && 
            ((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListItemWalkerPath().Count < 4)
        {
            string infoText = "Please add more walker item path";

            GameObject infoDialogObject = Instantiate(m_InfoDialogPrefab) as GameObject;
            infoDialogObject.GetComponent<InfoDialog>().Initialization(infoText);
            return true;
        }

        if (((EditorGameBoard)Match3Manager.Instance.GameBoard).GameVictoryData.Count > 0)
        {
            bool hasVictoryConditionIngredient = false;
            // проверка на наличие выхода у ингредиента
            List<VictoryData> lVictory = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GameVictoryData;
            for (int i = 0; i < lVictory.Count; i++)
            {
                // Only the three ingredient victory types make an ingredient exit required; other
                // victory types skip the grid scan.
                if (lVictory[i].type == VictoryType.VICTORY_INGREDIENT_1 ||
                    lVictory[i].type == VictoryType.VICTORY_INGREDIENT_2 ||
                    lVictory[i].type == VictoryType.VICTORY_INGREDIENT_3)
                {
                    hasVictoryConditionIngredient = true;
                    break;
                }
            }

            bool hasExitIngredient = false;
            if (hasVictoryConditionIngredient)
            {
                // Scans every column and row for a cell marked as an exit; the inner break ends
                // the row loop and the check on the next line ends the column loop, so the scan
                // stops at the first exit found.
                for (int i = 0; i < GameBoard.MAX_COLUMN; i++)
                {
                    for (int j = 0; j < GameBoard.MAX_ROW; j++)
                    {
                        // GetCell may return null for a position, so the null check comes before
                        // IsExitCell is read.
                        GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(i, j);
                        if (cell != null && cell.IsExitCell )
                        {
                            hasExitIngredient = true;
                            break;
                        }
                    }
                    if (hasExitIngredient) break;
                }

                // An ingredient goal with no exit cell anywhere on the board is rejected.
                if (!hasExitIngredient)
                {
                    string infoText = "Please add exit for ingredient";

                    GameObject infoDialogObject = Instantiate(m_InfoDialogPrefab) as GameObject;
                    infoDialogObject.GetComponent<InfoDialog>().Initialization(infoText);
                    return true;
                }
            }       
        }


        // Returns false only when every check above has passed.
        return false;
    }

    /// <summary>
    /// Корректировка OnLevelNameEndEdit
    /// </summary>
    /// <param name="levelNameInputField"></param>
    private void OnLevelNameEndEdit(InputField levelNameInputField)
    {
        // Turns a bare number into a full level name, so the user can type just the number.
        string levelName = levelNameInputField.text;
        int n;
        // Text that parses as an integer and does not already start with LEVEL_NAME gets the
        // prefix: "7" becomes LEVEL_NAME followed by "7". PlayLevel later removes that prefix and
        // parses the rest.
        if (!levelName.StartsWith(LevelDescription.LEVEL_NAME) && int.TryParse(levelName, out n))
        {
            levelNameInputField.text = LevelDescription.LEVEL_NAME + n;
        }
        else
        {
            // Input that fails the test above, such as letters, empties the field; an empty field
            // makes PlayLevel do nothing and stops SetLevelNameForSaveLoadLevelDialog from
            // pre-filling.
            levelNameInputField.text = string.Empty;
        }
    }

    /// <summary>
    /// Called by each palette piece so ResetEditorCanvasGameBoardPiece can reach it later; adding
    /// the same piece twice stores it twice.
    /// </summary>
    public void AddGameBoardPiece(EditorGameBoardPiece gameBoardPiece)
    {
        m_GameBoardPieceEditorList.Add(gameBoardPiece);
    }

    /// <summary>
    /// Switches off every registered palette piece and clears the static selection, leaving no
    /// piece selected for placing on the board.
    /// </summary>
    public void ResetEditorCanvasGameBoardPiece()
    {
        for (int i = 0; i < m_GameBoardPieceEditorList.Count; i++)
        {
            m_GameBoardPieceEditorList[i].DeactivatePieceEditor();
        }
        // NONE marks that no palette piece is selected for placing.
        Match3Editor.CurrentGameBoardPieceEditor = GameBoardPieceInstanceEditor.NONE;
    }

    /// <summary>
    /// Удаление сокровища
    /// </summary>
    private void DeleteTreasureVariant()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;

        // A negative CURRENT_TREASURE_VARIANT means no variant is selected, so there is nothing to
        // remove.
        if(EditorGameBoard.CURRENT_TREASURE_VARIANT >= 0)
            ((EditorGameBoard)Match3Manager.Instance.GameBoard).RemoveTreasureVariant();
    }

    /// <summary>
    /// Removes the UI slot at CURRENT_TREASURE_VARIANT, which must be a valid index into
    /// m_EditorTreasureVariant.
    /// </summary>
    public void DestroyCurrrentUITreasureVariant()
    {
        // Destroy takes effect at the end of the frame, but the slot leaves the list at once on
        // the next line.
        Destroy(m_EditorTreasureVariant[EditorGameBoard.CURRENT_TREASURE_VARIANT].gameObject);
        // Later slots move down one place: removing 1 from slots [0, 1, 2] leaves the old slot 2
        // at index 1, so later calls to UpdateUITreasureVariant renumber it by its new index.
        m_EditorTreasureVariant.RemoveAt(EditorGameBoard.CURRENT_TREASURE_VARIANT);
    }
    // создание списка сокровища
    public void CreateTreasureVariant()
    {
        // Ignored while no board is loaded.
        if (!Match3Manager.Instance.GameBoard)
            return;
        
        // создаем блок вариант сокровища с разным количеством сокровищ
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).CreateTreasureVariant();

        // создаем UI блок, контрлирующий сокровище и вариант его гененрации
        Image treasureVariant = Instantiate(m_Slot_VariantTreasurePrefab);
        // SetParent keeps the world transform by default, so the scale is set back to one on the
        // next line for the slot to show at its normal size under the panel.
        treasureVariant.transform.SetParent(m_TransformPanelForSlotTreasure);
        treasureVariant.transform.localScale = Vector3.one;
        // Names the slot after the variant index the board holds after its own
        // CreateTreasureVariant call.
        treasureVariant.name = "TreasureVariant " + EditorGameBoard.CURRENT_TREASURE_VARIANT;
        EditorTreasureVariant treasureVariantSlot = treasureVariant.GetComponent<EditorTreasureVariant>();
        // Slots are added in creation order, so a slot's position in this list is the variant
        // index used by ActivateTreasureVariant and UpdateUITreasureVariant.
        m_EditorTreasureVariant.Add(treasureVariantSlot);

        // активируем вариант сокровища
        ActivateTreasureVariant(EditorGameBoard.CURRENT_TREASURE_VARIANT);
    }

    /// <summary>
    /// Refreshes one slot: binds it to its index, shows that index as its number, and shows how
    /// many treasures the variant holds; variant must be a valid index into
    /// m_EditorTreasureVariant.
    /// </summary>
    public void UpdateUITreasureVariant(int variant, int count)
    {
        m_EditorTreasureVariant[variant].Init(variant);
        m_EditorTreasureVariant[variant].UpdateTreasureVariantNumber(variant);
        m_EditorTreasureVariant[variant].UpdateCountTreasure(count);
    }

    // обновление цыфровых данных в слоте сопровища (из загрузки уровня)
    public void UpdateUIDataForAllVariantTreasure()
    {
        // Walks the board's variant lists in order and shows each list's size in the slot at the
        // same index, so the UI list must be at least as long as the board's list.
        List<List<TreasureData>> temp = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListTreasure();
        for(int i = 0; i < temp.Count; i++)
        {
            List<TreasureData> lTreasure = temp[i];
            UpdateUITreasureVariant(i, lTreasure.Count);
        }
    }

    /// <summary>
    /// Destroys every slot and empties the list, so the next variant created gets slot index 0.
    /// </summary>
    private void DestroyAllUITreasureVariant()
    {
        for (int i = 0; i < m_EditorTreasureVariant.Count; i++)
        {
            Destroy(m_EditorTreasureVariant[i].gameObject);
        }
        m_EditorTreasureVariant.Clear();
    }

    /// <summary>
    /// Calls Deactivate on every slot, so ActivateTreasureVariant can then mark a single slot as
    /// active.
    /// </summary>
    private void DeactivateAllUITreasureVariant()
    {
        for (int i = 0; i < m_EditorTreasureVariant.Count; i++)
        {
            m_EditorTreasureVariant[i].Deactivate();
        }
    }

    // выбор варианта сокровища
    public void ActivateTreasureVariant(int idx)
    {
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).DisableAllTreasureVariant();

        // Order matters: the board hides all variants and the UI clears all highlights before the
        // new index is stored, then only the chosen variant is activated on both sides and every
        // slot's count is refreshed.
        DeactivateAllUITreasureVariant();
        // Writes the shared static index that the board and the other treasure methods read.
        EditorGameBoard.CURRENT_TREASURE_VARIANT = idx;
        // idx must be a valid index into m_EditorTreasureVariant, or the lookup throws.
        m_EditorTreasureVariant[EditorGameBoard.CURRENT_TREASURE_VARIANT].Activate();

        ((EditorGameBoard)Match3Manager.Instance.GameBoard).EnableTreasureVariant();
        // обновление данных в UI (для редактирования)
        UpdateUIDataForAllVariantTreasure();
    }

    /// <summary>
    /// Деактивация кнопок не доступных для работы с айтемами уровня
    /// </summary>
    public void UpdateEditorItems()
    {
        // находим в UI все кнопки айтемов, которые можно включить, выключить, зависит от нужных нам айтемов
        // активируются на левой панели в UI для работы с айтемами уровня, которые доступны в меню элементов
        EditorGameBoardPiece[] itemList = m_ItemPanel.GetComponentsInChildren<EditorGameBoardPiece>(true);

        // The board's spawn list sets which colour buttons stay visible in the item panel.
        List<ItemProbabilityData> spawnItems = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GameSpawnItems;
        List<ItemType> items = new List<ItemType>();

        // создаем данные только нужных айтемов
        for (int i = 0; i < spawnItems.Count; i++)
        {
            // Keeps only the types, so the Contains checks below ignore the spawn chances.
            items.Add(spawnItems[i].type);
        }

        // обхождение по панели в UI
        // активация и деактивация кнопок айтемов
        for (int i = 0; i < itemList.Length; i++)
        {
            // The piece sits under its button object, so showing or hiding the parent shows or
            // hides the whole button.
            GameObject itemButton = itemList[i].transform.parent.transform.gameObject;

            // With spawn items ITEM_1 and ITEM_4, the ITEM_1 and ITEM_4 buttons are shown and the
            // ITEM_2, ITEM_5 and ITEM_6 buttons are hidden; pieces of types not listed here are
            // left untouched.
            switch (itemList[i].GameBoardPieceEditorType)
            {
                case GameBoardPieceInstanceEditor.ITEM_1:
                    if (items.Contains(ItemType.ITEM_1))
                    {
                        itemButton.SetActive(true);
                    }
                    else
                    {
                        itemButton.SetActive(false);
                    }
                    break;
                case GameBoardPieceInstanceEditor.ITEM_2:
                    if (items.Contains(ItemType.ITEM_2))
                    {
                        itemButton.SetActive(true);
                    }
                    else
                    {
                        itemButton.SetActive(false);
                    }
                    break;
                case GameBoardPieceInstanceEditor.ITEM_3:
                    itemButton.SetActive(true);
                    break;
                case GameBoardPieceInstanceEditor.ITEM_4:
                    if (items.Contains(ItemType.ITEM_4))
                    {
                        itemButton.SetActive(true);
                    }
                    else
                    {
                        itemButton.SetActive(false);
                    }
                    break;
                case GameBoardPieceInstanceEditor.ITEM_5:
                    if (items.Contains(ItemType.ITEM_5))
                    {
                        itemButton.SetActive(true);
                    }
                    else
                    {
                        itemButton.SetActive(false);
                    }
                    break;
                case GameBoardPieceInstanceEditor.ITEM_6:
                    if (items.Contains(ItemType.ITEM_6))
                    {
                        itemButton.SetActive(true);
                    }
                    else
                    {
                        itemButton.SetActive(false);
                    }
                    break;
            }
        }

        // удаляем несоответствующие им объекты на игровом поле
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).DeleteUnExistItemsFromGameBoard();
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).CheckSpawnItemsInVictoryConditions();
    }

    /// <summary>
    /// Деактивация кнопок не доступных для работы с ингредиентами уровня
    /// </summary>
    public void UpdateEditorIngredients()
    {
        // находим в UI все кнопки ингредиентов, которые можно включить, выключить, зависит от нужных нам ингредиентов
        // активируются на левой панели в UI для работы с ингредиентами уровня, которые доступны в меню элементов
        EditorGameBoardPiece[] ingredientList = m_IngredientPanel.GetComponentsInChildren<EditorGameBoardPiece>(true);

        // Ingredient spawn entries carry ItemType values, so the ingredient types are collected
        // into a List of ItemType.
        List<IngredientProbabilityData> spawnIngredients = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GameSpawnIngredients;
        List<ItemType> ingredients = new List<ItemType>();

        // создаем данные только нужных ингредиентов
        for (int i = 0; i < spawnIngredients.Count; i++)
        {
            ingredients.Add(spawnIngredients[i].type);
        }

        // обхождение по панели в UI
        // активация и деактивация кнопок ингредиентов
        for (int i = 0; i < ingredientList.Length; i++)
        {
            // The piece sits under its button object, so the parent is what gets shown or hidden.
            GameObject ingredientButton = ingredientList[i].transform.parent.transform.gameObject;

            // With only ITEM_INGREDIENT_2 in the spawn list, only that ingredient's button stays
            // visible.
            switch (ingredientList[i].GameBoardPieceEditorType)
            {
                case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_1:
                    if (ingredients.Contains(ItemType.ITEM_INGREDIENT_1))
                    {
                        ingredientButton.SetActive(true);
                    }
                    else
                    {
                        ingredientButton.SetActive(false);
                    }
                    break;
                case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_2:
                    if (ingredients.Contains(ItemType.ITEM_INGREDIENT_2))
                    {
                        ingredientButton.SetActive(true);
                    }
                    else
                    {
                        ingredientButton.SetActive(false);
                    }
                    break;
                case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_3:
                    if (ingredients.Contains(ItemType.ITEM_INGREDIENT_3))
                    {
                        ingredientButton.SetActive(true);
                    }
                    else
                    {
                        ingredientButton.SetActive(false);
                    }
                    break;
            }
        }

        // удаляем несоответствующие им выходы ингредиентов из игрового поля
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).DeleteUnExistIngredientsFromGameBoard();
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).CheckSpawnIngredientsInVictoryConditions();

        // если нет ингредиентов на уровне - удаляем все входы для ингредиентов
        if(spawnIngredients.Count == 0)
        {
            // Goes over every column and row, and every cell is cast to EditorGameBoardCell;
            // GetCellWithoutProtection is used here rather than the GetCell call that CantSaveFile
            // uses.
            for (int i = 0; i < GameBoard.MAX_COLUMN; i++)
            {
                for (int j = 0; j < GameBoard.MAX_ROW; j++)
                {
                    ((EditorGameBoardCell)Match3Manager.Instance.GameBoard.GetCellWithoutProtection(i, j)).RemoveExitIngredient();
                }
            }
        }
    }

    //изменения значка сложности уровня
    public void UpdateEditorLevelDifficult()
    {
        // Recolors the Image on this same GameObject, which must have an Image component;
        // difficulty values other than the two listed leave the color unchanged.
        switch (Match3Manager.Instance.GameBoard.LevelDifficult)
        {
            case LevelDifficultType.LEVEL_DIFFICULT_NORMAL:
            {
                // Normal difficulty turns the tint back to plain white.
                GetComponent<Image>().color = Color.white;
                break;
            }
            case LevelDifficultType.LEVEL_DIFFICULT_HARD:
            {
                // Hard difficulty uses a fixed tint with each channel given as a fraction of 255.
                GetComponent<Image>().color = new Color(178f / 255f, 163f / 255f, 1f);
                break;
            }
        }
    }

    /// <summary>
    /// Сброс кнопок создания портала
    /// </summary>
    private void ResetUIPortalButtons()
    {
        // Start state for portals: portal-in can be placed and portal-out is hidden, so portals
        // are placed in that order.
        m_PortalIn.SetActive(true);
        m_PortalOut.SetActive(false);
    }

    /// <summary>
    /// Появление в редакторе кнопки для установки выходящего портала
    /// </summary>
    public void OffInPortal()
    {
        // Called once a portal-in is placed: the portal-in button is hidden and the portal-out
        // button is shown, so the matching exit has to be placed next.
        m_PortalIn.SetActive(false);
        m_PortalOut.SetActive(true);

        // Clears every palette selection first, so the portal-out piece activated next is the only
        // one selected.
        ResetEditorCanvasGameBoardPiece();
        // Expects an EditorGameBoardPiece somewhere under m_PortalOut; it is selected at once, so
        // the next board click places the exit.
        m_PortalOut.GetComponentInChildren<EditorGameBoardPiece>().ActivatePieceEditor();
    }

    /// <summary>
    /// Появление в редакторе кнопки для установки входящего портала
    /// </summary>
    public void OffOutPortal()
    {
        // Called once a portal-out is placed: the buttons go back to the portal-in state, ready
        // for the next pair.
        m_PortalIn.SetActive(true);
        m_PortalOut.SetActive(false);

        // Leaves no palette piece selected, so nothing more is placed until the user picks another
        // piece.
        ResetEditorCanvasGameBoardPiece();
    }

    // получить текстовое тултип описание в редакторе
    public static string GetTextForTooltip(GameBoardPieceInstanceEditor EditorPieceType)
    {
        // Static lookup from palette piece type to its tooltip text; it needs no instance, several
        // types share one text (the wall levels, the rotation blocks, the tile containers), and
        // any type without a case gets an empty string.
        switch (EditorPieceType)
        {
            case GameBoardPieceInstanceEditor.ITEM_1:
                return "Item (Red)";
            case GameBoardPieceInstanceEditor.ITEM_2:
                return "Item (Yellow)";
            case GameBoardPieceInstanceEditor.ITEM_3:
                return "Item (Green)";
            case GameBoardPieceInstanceEditor.ITEM_4:
                return "Item (White)";
            case GameBoardPieceInstanceEditor.ITEM_5:
                return "Item (Purple)";
            case GameBoardPieceInstanceEditor.ITEM_6:
                return "Item (Blue)";

            case GameBoardPieceInstanceEditor.ITEM_COMBO_S:
                return "ItemCombo_S (Crab)";
            case GameBoardPieceInstanceEditor.ITEM_COMBO_M:
                return "ItemCombo_M (Seahorses)";
            case GameBoardPieceInstanceEditor.ITEM_COMBO_L:
                return "ItemCombo_L (Fugu)";
            case GameBoardPieceInstanceEditor.ITEM_COMBO_XL:
                return "ItemCombo_XL (AnglerFish)";

            case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_1:
                return "Ingredient";
            case GameBoardPieceInstanceEditor.TILE_1:
                return "Tile";
            case GameBoardPieceInstanceEditor.TILE_2:
                return "Double Tile";
            case GameBoardPieceInstanceEditor.BLOCK_1:
                return "Ground";
            case GameBoardPieceInstanceEditor.BLOCK_2:
                return "Double Ground";

            case GameBoardPieceInstanceEditor.BLOCK_3:
                return "Triple Ground";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_1:
                return "BlockItem";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_2:
                return "Double BlockItem";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_3:
                return "Triple BlockItem";
            case GameBoardPieceInstanceEditor.BLOCK_HARD_1:
                return "HardBlock";
            case GameBoardPieceInstanceEditor.BLOCK_HARD_2:
                return "HardBlock";
            case GameBoardPieceInstanceEditor.BLOCK_CAGE_1:
                return "CageBlock (1 star)";
            case GameBoardPieceInstanceEditor.BLOCK_GROW:
                return "GrowBlockSpray";
            case GameBoardPieceInstanceEditor.BLOCK_OCCUPANT:
                return "OccupantBlock";
            case GameBoardPieceInstanceEditor.BLOCK_OCCUPANT_UNDESTROYABLE:
                return "UndestroyableOccupantBlock";
            case GameBoardPieceInstanceEditor.BLOCK_GROW_COLOR:
                return "GrowColor";
            case GameBoardPieceInstanceEditor.COVER_LOCK_1:
                return "Lock";
            case GameBoardPieceInstanceEditor.COVER_LOCK_2:
                return "Double Lock";
            case GameBoardPieceInstanceEditor.COVER_LOCK_3:
                return "Triple Lock";
            case GameBoardPieceInstanceEditor.COVER_ICE_1:
                return "Ice";
            case GameBoardPieceInstanceEditor.COVER_ICE_2:
                return "Double Ice";
            case GameBoardPieceInstanceEditor.COVER_ICE_3:
                return "Triple Ice";
            case GameBoardPieceInstanceEditor.COVER_TRAVELER_1:
                return "Traveler";
            case GameBoardPieceInstanceEditor.COVER_TRAVELER_2:
                return "Double Traveler";
            case GameBoardPieceInstanceEditor.COVER_TRAVELER_3:
                return "Triple Traveler";
            case GameBoardPieceInstanceEditor.SPAWN:
                return "Spawn Point";
            case GameBoardPieceInstanceEditor.EDIT_CELL:
                return "Cell";
            case GameBoardPieceInstanceEditor.DELETE_ITEMS:
                return "Delete Items";
            case GameBoardPieceInstanceEditor.DELETE_TILES:
                return "Delete Tiles";
            case GameBoardPieceInstanceEditor.DELETE_BLOCKS:
                return "Delete Blocks";
            case GameBoardPieceInstanceEditor.DELETE_COVERS:
                return "Delete Covers";
            case GameBoardPieceInstanceEditor.WALL_VERTICAL_1:
                return "Stick (Vertical)";
            case GameBoardPieceInstanceEditor.WALL_VERTICAL_2:
                return "Stick (Vertical)";
            case GameBoardPieceInstanceEditor.WALL_VERTICAL_3:
                return "Stick (Vertical)";
            case GameBoardPieceInstanceEditor.WALL_HORIZONTAL_1:
                return "Stick (Horizontal)";
            case GameBoardPieceInstanceEditor.WALL_HORIZONTAL_2:
                return "Stick (Horizontal)";
            case GameBoardPieceInstanceEditor.WALL_HORIZONTAL_3:
                return "Stick (Horizontal)";

            case GameBoardPieceInstanceEditor.WALL_UNDESTROYABLE_VERTICAL:
                return "StickUndestroyable (Vertical)";
            case GameBoardPieceInstanceEditor.WALL_UNDESTROYABLE_HORIZONTAL:
                return "StickUndestroyable (Horisontal)";
            case GameBoardPieceInstanceEditor.DELETE_WALLS:
                return "Delete Sticks";
            case GameBoardPieceInstanceEditor.PORTAL_IN:
                return "Portal In";
            case GameBoardPieceInstanceEditor.PORTAL_OUT:
                return "Portal Out";
            case GameBoardPieceInstanceEditor.DELETE_PORTAL:
                return "Delete Portal";
            case GameBoardPieceInstanceEditor.CANT_FILL_CELL_ON_START:
                return "Empty Cell";
            case GameBoardPieceInstanceEditor.WALKER_PATH:
                return "Create Octy Path";
            case GameBoardPieceInstanceEditor.DELETE_WALKER_PATH:
                return "Delete Octy Path";
            case GameBoardPieceInstanceEditor.DELETE_TREASURE:
                return "Delete Treasure";
            case GameBoardPieceInstanceEditor.TREASURE_1_2:
                return "Treasure_S (Vertical)";
            case GameBoardPieceInstanceEditor.TREASURE_1_2_HORIZONTAL:
                return "Treasure_S (Horizontal)";
            case GameBoardPieceInstanceEditor.TREASURE_2_3:
                return "Treasure_M (Vertical)";
            case GameBoardPieceInstanceEditor.TREASURE_2_3_HORIZONTAL:
                return "Treasure_M (Horizontal)";
            case GameBoardPieceInstanceEditor.TREASURE_2_4:
                return "Treasure_L (Vertical)";
            case GameBoardPieceInstanceEditor.TREASURE_2_4_HORIZONTAL:
                return "Treasure_L (Horizontal)";
            case GameBoardPieceInstanceEditor.TREASURE_3_4:
                return "Treasure_XL (Vertical)";
            case GameBoardPieceInstanceEditor.TREASURE_3_4_HORIZONTAL:
                return "Treasure_XL (Horizontal)";
            case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_2:
                return "Ingredient";
            case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_3:
                return "Ingredient";
            case GameBoardPieceInstanceEditor.BLOCK_HARD_MOVABLE_1:
                return "MovableHardBlock";
            case GameBoardPieceInstanceEditor.BLOCK_HARD_MOVABLE_2:
                return "MovableHardBlock";
            case GameBoardPieceInstanceEditor.ITEM_TRASH_1:
                return "TrashItem";
            case GameBoardPieceInstanceEditor.ITEM_TRASH_2:
                return "Double TrashItem";
            case GameBoardPieceInstanceEditor.ITEM_TRASH_3:
                return "Triple TrashItem";
            case GameBoardPieceInstanceEditor.INGREDIENT_EXIT:
                return "Ingredient Exit Point";
            case GameBoardPieceInstanceEditor.ITEM_GOLD:
                return "Gold (Only with Ground)";
            case GameBoardPieceInstanceEditor.ITEM_COMBO_CHARGED:
                return "ItemCombo_XXL (Trident)";
            case GameBoardPieceInstanceEditor.BLOCK_CAGE_2:
                return "CageBlock (2 stars)";
            case GameBoardPieceInstanceEditor.BLOCK_CAGE_3:
                return "CageBlock (3 stars)";
            case GameBoardPieceInstanceEditor.BLOCK_CAGE_4:
                return "CageBlock (4 stars)";
            case GameBoardPieceInstanceEditor.BLOCK_CAGE_5:
                return "CageBlock (5 stars)";
            case GameBoardPieceInstanceEditor.BLOCK_CAGE_UNLIMIT:
                return "CageBlock (Unlimited)";
            case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_1:
                return "ExtraMove (1 move)";
            case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_2:
                return "ExtraMove (2 moves)";
            case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_3:
                return "ExtraMove (3 moves)";
            case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_4:
                return "ExtraMove (4 moves)";
            case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_5:
                return "ExtraMove (5 moves)";
            case GameBoardPieceInstanceEditor.BLOCK_TILE_CONTAINER_1:
                return "TileContainer";
            case GameBoardPieceInstanceEditor.BLOCK_TILE_CONTAINER_2:
                return "TileContainer";
            case GameBoardPieceInstanceEditor.BLOCK_TILE_CONTAINER_3:
                return "TileContainer";
            case GameBoardPieceInstanceEditor.MARK:
                return "Item Mark";
            case GameBoardPieceInstanceEditor.ITEM_RANDOM:
                return "Random Item";
            case GameBoardPieceInstanceEditor.CLONE_OBJECT:
                // The clone tool's tooltip tells the user how to copy cells.
                return "Select cell and press with Ctrl to copy";
            case GameBoardPieceInstanceEditor.BLOCK_BIG_BOSS:
                return "Boss";
            case GameBoardPieceInstanceEditor.BLOCK_BIG_FOUR_LOCK:
                return "BigFourLock";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_4:
                return "Quadruple BlockItem";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_1_1:
                return "Color BlockItem (Red)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_1_2:
                return "Double Color BlockItem (Red)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_1_3:
                return "Triple Color BlockItem (Red)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_2_1:
                return "Color BlockItem (Yellow)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_2_2:
                return "Double Color BlockItem (Yellow)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_2_3:
                return "Triple Color BlockItem (Yellow)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_3_1:
                return "Color BlockItem (Green)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_3_2:
                return "Double Color BlockItem (Green)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_3_3:
                return "Triple Color BlockItem (Green)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_4_1:
                return "Color BlockItem (White)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_4_2:
                return "Double Color BlockItem (White)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_4_3:
                return "Triple Color BlockItem (White)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_5_1:
                return "Color BlockItem (Purple)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_5_2:
                return "Double Color BlockItem (Purple)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_5_3:
                return "Triple Color BlockItem (Purple)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_6_1:
                return "Color BlockItem (Blue)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_6_2:
                return "Double Color BlockItem (Blue)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_6_3:
                return "Triple Color BlockItem (Blue)";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_UP_1:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_UP_2:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_UP_3:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_RIGHT_1:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_RIGHT_2:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_RIGHT_3:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_DOWN_1:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_DOWN_2:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_DOWN_3:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_LEFT_1:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_LEFT_2:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_LEFT_3:
                return "BlockUnmovableRotation";
            case GameBoardPieceInstanceEditor.CARPET:
                return "TileCarpet";
            case GameBoardPieceInstanceEditor.BLOCK_GROUP:
                return "BlockGroup";
            case GameBoardPieceInstanceEditor.BLOCK_BIG_GENERATE_MARK:
                return "BigGenerateMark";
            case GameBoardPieceInstanceEditor.TILE_BLOCK_OCCUPANT_COVER:
                return "TileBlock";
            case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_1:
                return "???";
            case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_2:
                return "???";
            case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_3:
                return "???";
            case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_4:
                return "???";
            case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_5:
                return "???";
            case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_6:
                return "???";
            case GameBoardPieceInstanceEditor.DELETE_OBJECT:
                return "Delete any object";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_1:
                return "Hole BlockItem";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_2:
                return "Double Hole BlockItem";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_3:
                return "Triple Hole BlockItem";
            case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_4:
                return "Quadruple Hole BlockItem";
            case GameBoardPieceInstanceEditor.COVER_OCCUPANT:
                return "TileBlock";
            // Types without a case get an empty string.
            default:
                return string.Empty;
        }
    }
#endregion
}
