/*
 * Plain data classes that describe a board level for XML serialization. Each public field is
 * written as an XML attribute through XmlAttribute, and each class whose constructor takes
 * arguments also has a parameterless one, which XmlSerializer needs to create instances while
 * reading. GameBoardCellData holds one cell's settings, and the three probability classes each
 * pair an ItemType with an int weight. VictoryData, BossData, PathCell and TreasureData hold goal,
 * boss, path and treasure entries, and TreasureVariantSet groups TreasureData entries into lists
 * that an outer list collects.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Every field is an attribute, so a cell is one XML element with no child elements. XmlSerializer
/// writes the enum fields content, block and tileBlock as their member names, so renaming an enum
/// member stops existing level XML from loading.
/// </summary>
[System.Serializable]
public class GameBoardCellData
{
    [XmlAttribute("IsExist")]
    public bool isExist;

    [XmlAttribute("IsSpawn")]
    public bool isSpawn;

    [XmlAttribute("IsExit")]
    public bool isExit;

    [XmlAttribute("CanFillOnStart")]
    public bool canFillOnStart;

    [XmlAttribute("Locks")]
    public int locks;

    [XmlAttribute("LocksOccupant")]
    public int locksOccupant;

    [XmlAttribute("Ice")]
    public int ice;

    [XmlAttribute("Traveler")]
    public int traveler;

    [XmlAttribute("Content")]
    public ItemType content;

    [XmlAttribute("Tile")]
    public int tile;

    [XmlAttribute("Mark")]
    public int mark;

    [XmlAttribute("WallRight")]
    public int wallRight;

    [XmlAttribute("WallBottom")]
    public int wallBottom;

    [XmlAttribute("Block")]
    public BlockType block;

    [XmlAttribute("BlockLife")]
    public int blockLife;

    [XmlAttribute("PortalId")]
    public int portalId;

    [XmlAttribute("TileBlock")]
    public TileType tileBlock;

    [XmlAttribute("TileBlockLife")]
    public int tileBlockLife;
}

[System.Serializable]
public class ItemProbabilityData
{
    /// <summary>
    /// The three probability classes share the "Probability" attribute but use different names for
    /// the type attribute ("ItemType", "IngredientType", "ItemExplosionType"), so their XML is not
    /// interchangeable.
    /// </summary>
    [XmlAttribute("ItemType")]
    public ItemType type;
    [XmlAttribute("Probability")]
    public int probability;

    public ItemProbabilityData() { }

    public ItemProbabilityData(ItemType type, int probability)
    {
        this.type = type;
        this.probability = probability;
    }
}

[System.Serializable]
public class IngredientProbabilityData
{
    [XmlAttribute("IngredientType")]
    public ItemType type;
    [XmlAttribute("Probability")]
    public int probability;

    public IngredientProbabilityData() { }

    public IngredientProbabilityData(ItemType type, int probability)
    {
        this.type = type;
        this.probability = probability;
    }
}

[System.Serializable]
public class ItemExplosionProbabilityData
{
    [XmlAttribute("ItemExplosionType")]
    public ItemType type;
    [XmlAttribute("Probability")]
    public int probability;

    public ItemExplosionProbabilityData() { }

    public ItemExplosionProbabilityData(ItemType type, int probability)
    {
        this.type = type;
        this.probability = probability;
    }
}

[System.Serializable]
public class BossData
{
    [XmlAttribute("ItemTypeBoss")]
    public ItemType type;

    [XmlAttribute("LifeBoss")]
    public int lifeBoss;

    public BossData() { }

    public BossData(ItemType type, int lifeBoss)
    {
        this.type = type;
        this.lifeBoss = lifeBoss;
    }

}


[System.Serializable]
public class VictoryData
{
    [XmlAttribute("VictoryType")]
    public VictoryType type;
    [XmlAttribute("Value")]
    public int value;

    public VictoryData() { }

    public VictoryData(VictoryType type, int value)
    {
        this.type = type;
        this.value = value;
    }
}

[System.Serializable]
public class PathCell
{
    [XmlAttribute("Column")]
    public int column;
    [XmlAttribute("Row")]
    public int row;

    public PathCell() { }

    public PathCell(int col, int row)
    {
        column = col;
        this.row = row;
    }
}

[System.Serializable]
public class TreasureData
{
    [XmlAttribute("TreasureType")]
    public TreasureType type;
    [XmlAttribute("Column")]
    public int column;
    [XmlAttribute("Row")]
    public int row;
    /// <summary>
    /// This field is kept out of the XML, so an instance read from XML has it null until code sets
    /// it.
    /// </summary>
    [XmlIgnore]
    public Treasure treasureEditor;

    public TreasureData() { }

    public TreasureData(TreasureType type, int column, int row, Treasure treasureEditor = null)
    {
        this.type = type;
        this.column = column;
        this.row = row;
        this.treasureEditor = treasureEditor;
    }
}

[System.Serializable]
public class TreasureVariantSet
{
    /// <summary>
    /// The field has no attribute, so it is serialized as a child element. The parameterless
    /// constructor leaves it null, so Add works only after the list-taking constructor or
    /// deserialization has created the list.
    /// </summary>
    public List<TreasureData> m_ListTreasuresCells;

    public TreasureVariantSet() { }

    /// <summary>
    /// The new empty list is appended to the caller's outer list and also kept here, so later Add
    /// calls show up in the outer list. For example, an outer list with 2 variants grows to 3, and
    /// Add writes into its third entry.
    /// </summary>
    public TreasureVariantSet(List<List<TreasureData>> treasureList)
    {
        m_ListTreasuresCells = new List<TreasureData>();
        treasureList.Add(m_ListTreasuresCells);
    }

    public void Add(TreasureType type, int column, int row)
    {
        m_ListTreasuresCells.Add(new TreasureData(type, column, row));
    }
}
