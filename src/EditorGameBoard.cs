/*
 * Extends GameBoard for level editing. It edits spawn items, ingredients, explosion items, boss,
 * victory conditions, move limit and difficulty, refreshes Match3Editor panels after some changes,
 * and passes the whole board to LevelDescription for saving. A walker path is kept as an ordered
 * list of editor cells, with a walker piece on its first cell and a target piece created on its
 * last cell. Treasure layouts are stored as variants in a list of lists indexed by the static
 * CURRENT_TREASURE_VARIANT, and only the current variant is shown. Cleanup methods remove board
 * items, ingredients and victory conditions that no longer match the chosen spawn lists.
 */
using System.Collections.Generic;
using UnityEngine;

//GameBoard for using in scene editor
public class EditorGameBoard : GameBoard {
    /// <summary>
    /// Index into m_ListTreasures of the variant being edited. It is static, so it outlives the
    /// board and is reset in Init. ShowTreasureVariant and CreateTreasureVariant set it.
    /// </summary>
    static public int CURRENT_TREASURE_VARIANT = 0;
    /// <summary>
    /// Static; cleared in Init. When set, SaveBossData pushes each new boss life to it at once.
    /// </summary>
    static public GameBoardPiece BLOCK_BIG_BOSS = null;

    /// <summary>
    /// Ordered walker path. Index 0 is the start cell that the walker piece is parented to.
    /// GetListItemWalkerPath turns it into column and row pairs.
    /// </summary>
    List<EditorGameBoardCell> m_ListWalkerPathEditorCell = new List<EditorGameBoardCell>();

    /// <summary>
    /// One inner list per treasure variant. Each TreasureData holds the type, column, row and the
    /// editor Treasure object, and the variant methods use that object to enable, disable and
    /// destroy it.
    /// </summary>
    List<List<TreasureData>> m_ListTreasures = new List<List<TreasureData>>();


    //Initialise gameboard items for use in editor
    public override void Init() {

        // These statics belong to the class, not the board, so each Init resets them to stop
        // values from an earlier board leaking into this one.
        BLOCK_BIG_BOSS = null;


        //Identificator for interconnected portals is no connections 
	    GLOBAL_EDITOR_PORTAL_ID = 0;

        CURRENT_TREASURE_VARIANT = 0;

        base.Init();

        // Runs after base.Init so the editor panels read the board's freshly loaded settings.
        Match3Editor.Instance.UpdateEditorItems();
        Match3Editor.Instance.UpdateEditorIngredients();
        Match3Editor.Instance.UpdateEditorLevelDifficult();
    }


    //Returns cell prefab for editor 
    protected override GameObject GetCellPrefab() {
        // The casts to EditorGameBoardCell throughout this class assume the board's cells come
        // from this editor prefab.
        return Match3Manager.Instance.GamePieceInstance.GetCellEditorPrefab();
    }

    //Old walls are removed and creates new 
    public void ResetBordersAndCreateNewBorders() {
        // Uses GetCellWithoutProtection on every position, unlike the delete methods below, which
        // skip positions where GetCell is null.
        for( int col = 0; col < EditorGameBoard.MAX_COLUMN; col++ ) {
            for( int row = 0; row < EditorGameBoard.MAX_ROW; row++ ) {
                ((EditorGameBoardCell)GetCellWithoutProtection( col, row )).ResetBorders();
            }
        }
        // All borders are cleared first, so CreateBorders starts from bare cells and no stale wall
        // is left behind.
        CreateBorders();
    }

    //Save created level
    public override void SaveLevelFromEditor( string levelName ) {
        LevelDescription.Instance.SaveEditorLevel(this, levelName);
    }



    //Gets all data for game cells
    public GameBoardCellData[,] GetCellData() {
        // Indexed [column, row] and sized MAX_COLUMN by MAX_ROW. Each slot is filled from its
        // editor cell.
        GameBoardCellData[,] gameCellData = new GameBoardCellData[MAX_COLUMN, MAX_ROW];
        for(int x = 0; x < gameCellData.GetLength(0); x++){
            for( int y = 0; y < gameCellData.GetLength(1); y++ ){
                gameCellData[x, y] = ((EditorGameBoardCell)GetCellWithoutProtection( x, y )).GetCellData();
            }
        }

        return gameCellData;
    }


    //Gets spawn items for level
    public List<ItemProbabilityData> GetListSpawnItems() {
        return GameSpawnItems;
    }

    //Save chosen spawn items
    public void SaveItemProbabilityData( List<ItemProbabilityData> itemProbabilityData ) {
        GameSpawnItems.Clear();
        GameSpawnItems = itemProbabilityData;

        // The items panel is refreshed after the list is replaced, so it shows the new selection.
        Match3Editor.Instance.UpdateEditorItems();
    }

    public List<BossData> GetBossData() {
        return BossData;
    }

    public void SaveBossData( ItemType type, int life ) {
        // Replaces the boss list with a single entry, so any earlier boss data is dropped.
        BossData = new List<BossData>();
        BossData.Add(new BossData(type, life));

        // Only updates the boss block if one has been registered in BLOCK_BIG_BOSS.
        if( BLOCK_BIG_BOSS != null )
            BLOCK_BIG_BOSS.SetLifeGameBoardPieceFromEditor(life);
    }
    

    //Gets spawn ingredients for level
    public List<IngredientProbabilityData> GetListSpawnIngredients() {
        return GameSpawnIngredients;
    }
	//Gets spawn item explosion for level
    public List<ItemExplosionProbabilityData> GetListSpawnItemExplosion() {
        return GameSpawnItemExplosion;
    }

    //Save ingredients parameter
    public void SaveIngredientsData( int ingredientChance, int maxIngredientCountOnGameBoard, List<IngredientProbabilityData> ingredientProbabilityData ) {
        IngredientChance = ingredientChance;
        MaxIngredientCount = maxIngredientCountOnGameBoard;

        // The old list is emptied before the board switches to the caller's list.
        GameSpawnIngredients.Clear();
        GameSpawnIngredients = ingredientProbabilityData;

        Match3Editor.Instance.UpdateEditorIngredients();
    }

     //Save item explosion parameter
	public void SaveItemExplosionData(int explosionItemChance, int maxItemExplosionCountOnGameBoard, List<ItemExplosionProbabilityData> itemExplosionProbabilityData) {
        // Unlike the item and ingredient savers, this one asks for no panel refresh.
        ItemExplosionChance = explosionItemChance;
        MaxItemExplosionCount = maxItemExplosionCountOnGameBoard;

        GameSpawnItemExplosion.Clear();
        GameSpawnItemExplosion = itemExplosionProbabilityData;
    }

    //Sets target for walker path
    public void SavePathTargetTypeData( PathTargetType type ) {
        // The type is stored locally and also sent to LevelDescription.
        PathTargetType = type; 
        LevelDescription.Instance.SetPathTargetTypeFromEditor( PathTargetType );

        // The existing target is removed first, so UpdateStartAndFinishWalkerPath recreates it on
        // the last path cell when the path has at least two cells.
        RemovePathTarget();
        UpdateStartAndFinishWalkerPath();
    }

    //Save victory conditions in editor
    public void SaveVictoryData( List<VictoryData> victoryData ) {
        GameVictoryData.Clear();
        GameVictoryData = victoryData;
    }

    //Return victory conditions in editor
    public List<VictoryData> GetVictoryData() {
        return GameVictoryData;
    }




    //Save limit movement
    public void SaveMoveLimit( int limit ) {
        StartMoveLimit = limit;
    }
    public void SaveAdditionalChargeSpeed( int percent ) {
        AdditionalChargeSpeed = percent;
    }
    public void SetLevelDiffcultyType( LevelDifficultType value ) {
        LevelDifficult = value;
        Match3Editor.Instance.UpdateEditorLevelDifficult();
    }

    //Gets path for walker object
    public List<PathCell> GetListItemWalkerPath() {

        // Builds new PathCell values from each cell's column and row, so the result does not hold
        // on to editor cells.
        List<PathCell> listPathCell = new List<PathCell>();

        for( int i = 0; i < m_ListWalkerPathEditorCell.Count; i++ ) {
            PathCell pathCell = new PathCell( m_ListWalkerPathEditorCell[i].Column, m_ListWalkerPathEditorCell[i].Row );
            listPathCell.Add( pathCell );
        }

        return listPathCell;
    }

    //Add cell to walker path
    public void AddWalkerItemPath( EditorGameBoardCell cell ) {

        m_ListWalkerPathEditorCell.Add( cell );
        // Example: the first add creates the walker on cell 0 and the second creates the target on
        // cell 1. On a third add both pieces already exist, so nothing is moved and the target
        // stays on cell 1.
        UpdateStartAndFinishWalkerPath();
    }

    //Return last cell in walker path
    public EditorGameBoardCell GetLastWalkerItemPathCell() {
        // Returns null for an empty path.
        return m_ListWalkerPathEditorCell.Count > 0 ? m_ListWalkerPathEditorCell[m_ListWalkerPathEditorCell.Count - 1] : null; 
    }

    //Return penultimate cell in walker path
    public EditorGameBoardCell GetBeforeLastItemWalkerPathCell() {
        // Returns null unless the path holds at least two cells, so with exactly two cells the
        // first cell is reported as the penultimate one.
        return m_ListWalkerPathEditorCell.Count > 1 ? m_ListWalkerPathEditorCell[m_ListWalkerPathEditorCell.Count - 2] : null;
    }

    //Remove cell from walker path
    public void RemoveItemWalkerPath( EditorGameBoardCell cell ) {

        for( int i = 0; i < m_ListWalkerPathEditorCell.Count; i++ ) {
            // Clears the path state on every cell before any removal, so the rebuild below starts
            // from clean cells.
            m_ListWalkerPathEditorCell[i].ResetCellItemWalkerPath();
        }

        // Searches from the end and stops at the first match, so only the last occurrence of a
        // repeated cell is removed.
        for( int i = m_ListWalkerPathEditorCell.Count - 1; i >= 0; i-- ) {
            if( m_ListWalkerPathEditorCell[i] == cell ) {
                m_ListWalkerPathEditorCell.RemoveAt( i );
                break;
            }
        }

        // The survivors are copied before the list is cleared, so they can still be walked in
        // their original order.
        List<EditorGameBoardCell> listEditorGameBoardCell = new List<EditorGameBoardCell>( m_ListWalkerPathEditorCell );
        // Clears the board's start and finish points before the remaining cells recreate their
        // path state.
        Match3Manager.Instance.GameBoard.SetStartPointItemWalkerPath( null );
        Match3Manager.Instance.GameBoard.SetFinishPointItemWalkerPath( null );
        m_ListWalkerPathEditorCell.Clear();

        for( int i = 0; i < listEditorGameBoardCell.Count; i++ ) {
            listEditorGameBoardCell[i].CreateItemWalkerPath();
        }

        // With no cells left, the walker piece itself is removed from the cell that hosts it.
        if( listEditorGameBoardCell.Count == 0 ) {
            RemoveItemPathWalker();
        }

        // The target is always removed here, so it can be rebuilt against the path as it now
        // stands.
        RemovePathTarget();
        UpdateStartAndFinishWalkerPath();
    }

    /// <summary>
    /// Acts only while the walker or target is missing, and creates at most one piece per call.
    /// With one cell and no walker, it creates the walker there. With two or more cells and no
    /// target, it creates the target on the last cell.
    /// </summary>
    void UpdateStartAndFinishWalkerPath() {
        if( ItemPathWalker == null || ItemPathTarget == null ) {
            if( m_ListWalkerPathEditorCell.Count > 0 ) {
                if( m_ListWalkerPathEditorCell.Count == 1 && ItemPathWalker == null ) {
                    CreateItemPathWalker( m_ListWalkerPathEditorCell[0].Column, m_ListWalkerPathEditorCell[0].Row );
                } else if( m_ListWalkerPathEditorCell.Count >= 2 && ItemPathTarget == null ) {
                    CreateItemPathTarget( m_ListWalkerPathEditorCell[m_ListWalkerPathEditorCell.Count - 1].Column, m_ListWalkerPathEditorCell[m_ListWalkerPathEditorCell.Count - 1].Row );
                }
            }            
            if( ItemPathWalker ) {
                // The walker is re-parented to the first path cell at its local origin. Its z
                // comes from its sprite's sorting layer, so it is drawn on the right layer.
                ItemPathWalker.transform.SetParent( m_ListWalkerPathEditorCell[0].transform );
                ItemPathWalker.transform.localPosition = new Vector3( 0, 0, Match3Manager.GetZPositionByLayer( ItemPathWalker.GetComponent<SpriteRenderer>().sortingLayerName ) );
            }
        }
    }

    void RemoveItemPathWalker() {
        // Uses Unity's object truthiness, so a destroyed walker is treated as absent. The
        // reference is nulled either way.
        if( ItemPathWalker ) {
            ((EditorGameBoardCell)ItemPathWalker.HostingCell).RemoveItem();
        }
        ItemPathWalker = null;
    }

    public void RemovePathTarget() {
        // Removes the target from its hosting cell and then destroys any shine piece, leaving both
        // references null.
        if( ItemPathTarget ) {
            ((EditorGameBoardCell)ItemPathTarget.HostingCell).RemoveItem();
        }
        ItemPathTarget = null;

        if( PathTargetShine ) {
            PathTargetShine.DestroyGamePiece();
        }
        PathTargetShine = null;
    }


    //Gets treasure variants
    public List<List<TreasureData>> GetListTreasure() {
        return m_ListTreasures;
    }



    public void RemoveTreasureCellFromAllVariants( int col, int row ) {
        if( m_ListTreasures.Count > 0 ) {
            // The current index is saved because the loop switches variants.
            int tempVariant = CURRENT_TREASURE_VARIANT;
            for( int ii = 0; ii < m_ListTreasures.Count; ii++ ) {
                // Each variant is activated in turn, so every variant's treasure on this cell is
                // checked and destroyed.
                ShowTreasureVariant( ii );
                if( GetCellWithoutProtection( col, row ).GetTreasureContent() != null ) {
                    GetCellWithoutProtection( col, row ).GetTreasureContent().DestroyTreasureFromEditor();
                }
            }
            // Re-shows the variant that was current before the call.
            ShowTreasureVariant( tempVariant );
        }
    }

    public void AddTreasure( TreasureType type, EditorGameBoardCell gameBoardCell, Treasure treasure  ) {
        // CURRENT_TREASURE_VARIANT must be a valid index here. The entry keeps the editor Treasure
        // object so it can be found again later.
        List<TreasureData> listTreasures = m_ListTreasures[CURRENT_TREASURE_VARIANT];
        listTreasures.Add( new TreasureData( type, gameBoardCell.Column, gameBoardCell.Row, treasure ) );

        Match3Editor.Instance.UpdateUIDataForAllVariantTreasure();
    }

    public void RemoveTreasureDataFromXML( Treasure treasure ) {
        List<TreasureData> listTreasures = m_ListTreasures[CURRENT_TREASURE_VARIANT];
        // Only the current variant is searched, and only the first entry with this Treasure object
        // is removed.
        for( int i = 0; i < listTreasures.Count; i++ ) {
            if( listTreasures[i].treasureEditor == treasure ) {
                listTreasures.RemoveAt( i );
                break;
            }
        }

        Match3Editor.Instance.UpdateUIDataForAllVariantTreasure();
    }

    protected override void CreateTreasure() {

        // This local list comes from LevelDescription and is a different list from the
        // m_ListTreasures field.
        List<List<TreasureData>> m_ListTreausres = LevelDescription.Instance.GetTreasures();
        if( m_ListTreausres.Count > 0 ) {

            for( int i = 0; i < m_ListTreausres.Count; i++ ) {
                // A variant is created through the editor before its treasures are placed, one
                // editor variant per loaded list.
                Match3Editor.Instance.CreateTreasureVariant();

                List<TreasureData> listTreasures = m_ListTreausres[i];
                for( int j = 0; j < listTreasures.Count; j++ ) {
                    TreasureData tData = listTreasures[j];

                    GetCellWithoutProtection( tData.column, tData.row ).CreateTreasure( tData.type );
                }

                // After each variant is filled, all variants are hidden, so they do not overlap on
                // the board.
                DisableAllTreasureVariant();
            }

            // Once everything is loaded, variant 0 is shown.
            ShowTreasureVariant( 0 );

        }
    }

    public void RemoveTreasureVariant() {
        List<TreasureData> listTreasures = m_ListTreasures[CURRENT_TREASURE_VARIANT];
        // The loop depends on each DestroyTreasureFromEditor call shrinking this list. If the list
        // did not shrink, the loop would never end.
        while( listTreasures.Count > 0 ) {
            listTreasures[0].treasureEditor.DestroyTreasureFromEditor();
        }
        // Removing the variant shifts later variants down by one, which is why the editor then
        // falls back to variant 0.
        m_ListTreasures.RemoveAt( CURRENT_TREASURE_VARIANT );

        Match3Editor.Instance.DestroyCurrrentUITreasureVariant();
        // If no variants remain, ShowTreasureVariant does nothing and CURRENT_TREASURE_VARIANT
        // keeps its old value.
        ShowTreasureVariant( 0 );
    }

    void ShowTreasureVariant( int idx ) {
        // Ignored when there are no variants, so the index is left unchanged.
        if( m_ListTreasures.Count > 0 ) {
            CURRENT_TREASURE_VARIANT = idx;
            Match3Editor.Instance.ActivateTreasureVariant( CURRENT_TREASURE_VARIANT );
        }
    }

    public void CreateTreasureVariant() {
        TreasureVariantSet variantSet = new TreasureVariantSet(m_ListTreasures);
        // Points the current index at the last variant after the set is built. With an empty list,
        // this gives -1.
        CURRENT_TREASURE_VARIANT = m_ListTreasures.Count - 1;
    }

    public void DisableAllTreasureVariant() {
        for( int i = 0; i < m_ListTreasures.Count; i++ ) {
            List<TreasureData> listTreasures = m_ListTreasures[i];
            for( int k = 0; k < listTreasures.Count; k++ ) {
                // Hides the treasures of every variant, not only the current one.
                listTreasures[k].treasureEditor.DisableTreasureFromEditor();
            }
        }
    }

    public void EnableTreasureVariant() {
        // The range check makes this a no-op when the current index is past the end, for example
        // just after a variant is removed.
        if( CURRENT_TREASURE_VARIANT < m_ListTreasures.Count ) {
            List<TreasureData> listTreasures = m_ListTreasures[CURRENT_TREASURE_VARIANT];
            for( int k = 0; k < listTreasures.Count; k++ ) {
                listTreasures[k].treasureEditor.EnableTreasureFromEditor();
            }
        }
    }

   


    public void DeleteUnExistItemsFromGameBoard() {

        // Only the types in the spawn list count as allowed.
        List<ItemType> itemTypes = new List<ItemType>();
        for( int i = 0; i < GameSpawnItems.Count; i++ ) {
            itemTypes.Add( GameSpawnItems[i].type );
        }

        for( int col = 0; col < MAX_COLUMN; col++ ) {
            for( int row = 0; row < MAX_ROW; row++ ) {

                if( GetCell( col, row ) != null ) {
                    ItemType type = ( (EditorGameBoardCell)GetCell( col, row ) ).GetItemType();
                    // Only these base types are checked, and ITEM_3 is not among them. Example:
                    // with only ITEM_1 and ITEM_2 in the spawn list, cells holding ITEM_4 are
                    // cleared, while ITEM_3 cells are kept.
                    if( type == ItemType.ITEM_1 ||
                        type == ItemType.ITEM_2 ||
                        type == ItemType.ITEM_4 ||
                        type == ItemType.ITEM_5 ||
                        type == ItemType.ITEM_6
                        ) {
                        if( !itemTypes.Contains( type ) ) {
                            ( (EditorGameBoardCell)GetCell( col, row ) ).RemoveItem();
                        }
                    }
                }

            }
        }
    }


    public void DeleteUnExistIngredientsFromGameBoard() {

        // Collects the ingredient types in the spawn list, which are the only ones allowed to
        // stay.
        List<ItemType> itemTypes = new List<ItemType>();
        for( int i = 0; i < GameSpawnIngredients.Count; i++ ) {
            itemTypes.Add( GameSpawnIngredients[i].type );
        }

        for( int col = 0; col < MAX_COLUMN; col++ ) {
            for( int row = 0; row < MAX_ROW; row++ ) {
                
                if( GetCell( col, row ) != null ) {
                    ItemType type = ( (EditorGameBoardCell)GetCell( col, row ) ).GetItemType();
                    // Any cell holding one of these three ingredients not in the spawn list has
                    // its item removed. Every other item is left alone.
                    if( type == ItemType.ITEM_INGREDIENT_1 ||
                        type == ItemType.ITEM_INGREDIENT_2 ||
                        type == ItemType.ITEM_INGREDIENT_3
                        ) {
                        if( !itemTypes.Contains( type ) ) {
                            ( (EditorGameBoardCell)GetCell( col, row ) ).RemoveItem();
                        }
                    }
                }

            }
        }
    }

	
    public void CheckSpawnItemsInVictoryConditions() {

        List<ItemType> itemTypes = new List<ItemType>();
        for( int i = 0; i < GameSpawnItems.Count; i++ ) {
            itemTypes.Add( GameSpawnItems[i].type );
        }

        // The filtered list is rebuilt in the original order and then replaces the victory data.
        List<VictoryData> listVictoryData = new List<VictoryData>();

        for( int i = 0; i < GameVictoryData.Count; i++ ) {
            VictoryType type = GameVictoryData[i].type;
            VictoryData vData = GameVictoryData[i];

            switch( type ) {
            case VictoryType.VICTORY_ITEM_1:
                if( itemTypes.Contains( ItemType.ITEM_1 ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            case VictoryType.VICTORY_ITEM_2:
                if( itemTypes.Contains( ItemType.ITEM_2 ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            case VictoryType.VICTORY_ITEM_3:
                // ITEM_3 conditions also survive when a BLOCK_GROW block is on the board, even if
                // ITEM_3 is not in the spawn list.
                if( itemTypes.Contains( ItemType.ITEM_3 ) || CheckExistBlockOnGameBoard( BlockType.BLOCK_GROW ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            case VictoryType.VICTORY_ITEM_4:
                if( itemTypes.Contains( ItemType.ITEM_4 ) ) {
                    listVictoryData.Add( vData );
                }
                break;       
            
            case VictoryType.VICTORY_ITEM_5:
                if( itemTypes.Contains( ItemType.ITEM_5 ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            case VictoryType.VICTORY_ITEM_6:
                if( itemTypes.Contains( ItemType.ITEM_6 ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            default:
                // Conditions not tied to a spawn item are always kept.
                listVictoryData.Add( vData );
                break;
            }
        }

        SaveVictoryData( listVictoryData );
    }

    bool CheckExistBlockOnGameBoard( BlockType type ) {

        // Scans the board held by Match3Manager, not necessarily this instance.
        EditorGameBoard gameBoard = (EditorGameBoard)Match3Manager.Instance.GameBoard;

        for( int col = 0; col < MAX_COLUMN; col++ ) {
            for( int row = 0; row < MAX_ROW; row++ ) {

                if( gameBoard.GetCell( col, row ) != null && ((EditorGameBoardCell)gameBoard.GetCell( col, row )).m_Block != null ) {
                    EditorGameBoardCell cell = (EditorGameBoardCell)gameBoard.GetCell( col, row );
                    // BlockType is stored as an int, so the enum is cast before comparing.
                    if( cell.m_Block.BlockType == (int)type ) {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //check ingredient
    public void CheckSpawnIngredientsInVictoryConditions() {

        // Same filter as CheckSpawnItemsInVictoryConditions, applied to ingredient goals and
        // ingredient spawn types.
        List<ItemType> ingredients = new List<ItemType>();
        for( int i = 0; i < GameSpawnIngredients.Count; i++ ) {
            ingredients.Add( GameSpawnIngredients[i].type );
        }

        List<VictoryData> listVictoryData = new List<VictoryData>();

        for( int i = 0; i < GameVictoryData.Count; i++ ) {
            VictoryType type = GameVictoryData[i].type;
            VictoryData vData = GameVictoryData[i];

            switch( type ) {
            case VictoryType.VICTORY_INGREDIENT_1:
                if( ingredients.Contains( ItemType.ITEM_INGREDIENT_1 ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            case VictoryType.VICTORY_INGREDIENT_2:
                if( ingredients.Contains( ItemType.ITEM_INGREDIENT_2 ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            case VictoryType.VICTORY_INGREDIENT_3:
                if( ingredients.Contains( ItemType.ITEM_INGREDIENT_3 ) ) {
                    listVictoryData.Add( vData );
                }
                break;

            default:
                // Non-ingredient conditions always pass through unchanged.
                listVictoryData.Add( vData );
                break;
            }
        }

        SaveVictoryData( listVictoryData );
    }

    //when remove portal at any one cell, we have to remove others too.
    public void RemoveInOutPortals( int id ) {
        // Linked portals share an id that differs only in sign. Example: an id of -3 becomes 3,
        // and portals with ids 3 and -3 are both removed.
        id = id > 0 ? id : -id;

        for( int col = 0; col < MAX_COLUMN; col++ ) {
            for( int row = 0; row < MAX_ROW; row++ ) {
                if( GetCell( col, row ) != null && GetCell( col, row ).Portal && Mathf.Abs( GetCell( col, row ).Portal.PortalId ) == id ) {
                    ( (EditorGameBoardCell)GetCell( col, row ) ).RemovePortal();
                }
            }
        }
    }

    /// <summary>
    /// Reset to 0 in Init, where 0 means no portal connection.
    /// </summary>
    public static int GLOBAL_EDITOR_PORTAL_ID = 0;
}
