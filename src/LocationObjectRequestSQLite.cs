/*
 * Manages objects placed in locations. Template rows live in location_object_base in the game
 * database, and per-player rows live in location_object in the user database.
 * GetAllObjByIdLocation merges the two, so a user row replaces the template row that has the same
 * name_object. Disabling depends on the object's type: template objects get a user row marked
 * disabled, while objects created during play are deleted. Reads map columns by position, and
 * writes build SQL text whose quoted strings go through EscapeSql; DeleteObjFromLocation instead
 * passes the name as a bound parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Model;
using UnityEngine;

public class LocationObjectRequestSQLite : ILocationObjectStrategy
{
    /// <summary>
    /// Returns the location's user rows first, then each template row whose name_object is not yet
    /// in the list. Example: the user table has tree1 (disabled) and the templates have tree1 and
    /// rock2; the result is the user tree1 followed by the template rock2. The check runs against
    /// the growing list, so a template name that repeats is added only once.
    /// </summary>
    public List<ModelLocationObject> GetAllObjByIdLocation(int idLocation)
    {
        List<ModelLocationObject> list = new List<ModelLocationObject>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                "select * from location_object where location_id = {0}", idLocation));

        while (query.Read())
        {
            ModelLocationObject model = new ModelLocationObject();

            // Indexes 0 to 8 and 10 to 15 are read and index 9 is not, so the table layout must
            // keep these positions.
            model.location_object_id = query.GetInt32(0);
            model.pos_x = query.GetDouble(1);
            model.pos_y = query.GetDouble(2);
            model.pos_z = query.GetDouble(3);
            model.location_id = query.GetInt32(4);
            model.name_object = query.GetString(5);
            model.type_create_object = query.GetString(6);
            // bool.Parse accepts only True or False text (in any case) and throws otherwise. The
            // writes below store a bool's ToString, which yields exactly True or False.
            model.enable_object_at_start_game = bool.Parse(query.GetString(7));
            model.prefab_name = query.GetString(8);
            model.rotation_x = query.GetDouble(10);
            model.rotation_y = query.GetDouble(11);
            model.rotation_z = query.GetDouble(12);
            model.scale_x = query.GetDouble(13);
            model.scale_y = query.GetDouble(14);
            model.scale_z = query.GetDouble(15);

            list.Add(model);
        }

        // The user query is closed before the template query starts.
        query.Close();
        List<ModelLocationObject>  baseObject = GetAllBaseObjByIdLocation(idLocation);

        foreach (var mlo in baseObject)
        {
            if (!list.Exists(item => item.name_object == mlo.name_object))
            {
                list.Add(mlo);
            }
        }
        
        return list;
    }

    
    
    /// <summary>
    /// Reads the template rows for one location from the game database, using the same column
    /// layout as the user table. User rows are not consulted here.
    /// </summary>
    public List<ModelLocationObject> GetAllBaseObjByIdLocation(int idLocation)
    {
        List<ModelLocationObject> list = new List<ModelLocationObject>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format(
                "select * from location_object_base where location_id = {0}", idLocation));

        while (query.Read())
        {
            ModelLocationObject model = new ModelLocationObject();

            model.location_object_id = query.GetInt32(0);
            model.pos_x = query.GetDouble(1);
            model.pos_y = query.GetDouble(2);
            model.pos_z = query.GetDouble(3);
            model.location_id = query.GetInt32(4);
            model.name_object = query.GetString(5);
            model.type_create_object = query.GetString(6);
            model.enable_object_at_start_game = bool.Parse(query.GetString(7));
            model.prefab_name = query.GetString(8);
            model.rotation_x = query.GetDouble(10);
            model.rotation_y = query.GetDouble(11);
            model.rotation_z = query.GetDouble(12);
            model.scale_x = query.GetDouble(13);
            model.scale_y = query.GetDouble(14);
            model.scale_z = query.GetDouble(15);

            list.Add(model);
        }

        query.Close();
        return list;
    }

    /// <summary>
    /// Inserts one user row; location_object_id is not in the column list. InvariantCulture makes
    /// doubles use a dot, so 1.5 is written as 1.5 rather than 1,5, which would add an extra value
    /// to the VALUES list. Strings are wrapped in double quotes after EscapeSql doubles any quote
    /// inside them.
    /// </summary>
    public void AddNewObjInLocation(ModelLocationObject modelLocationObject)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(CultureInfo.InvariantCulture,
             "INSERT INTO location_object( location_id, name_object , type_create_object , enable_object_at_start_game, prefab_name , pos_x , pos_y , pos_z, rotation_x, rotation_y, rotation_z, scale_x, scale_y, scale_z) values({0} , \"{1}\" , \"{2}\"  , \"{3}\" , \"{4}\", {5} , {6} , {7}, {8} , {9} , {10}, {11} , {12} , {13})", modelLocationObject.location_id,
                       EscapeSql(modelLocationObject.name_object),
                       EscapeSql(modelLocationObject.type_create_object), modelLocationObject.enable_object_at_start_game, 
                       EscapeSql(modelLocationObject.prefab_name), modelLocationObject.pos_x, modelLocationObject.pos_y ,
                       modelLocationObject.pos_z , modelLocationObject.rotation_x , 
                       modelLocationObject.rotation_y , modelLocationObject.rotation_z ,
                       modelLocationObject.scale_x , modelLocationObject.scale_y , modelLocationObject.scale_z ));

        query.CloseAndSync();
    }
    
    /// <summary>
    /// Changes only the enable flag and matches on name_object alone. Every user row with that name
    /// is updated, whatever its location, and a name with no user row changes nothing.
    /// </summary>
    public void UpdateObjInLocation(ModelLocationObject modelLocationObject)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                "update location_object SET enable_object_at_start_game = \"{0}\" WHERE name_object = \"{1}\"", 
                modelLocationObject.enable_object_at_start_game.ToString(), EscapeSql(modelLocationObject.name_object)));

        query.CloseAndSync();
    }
    

    /// <summary>
    /// Removes every user row in all locations. Template rows in the game database are untouched,
    /// so afterwards GetAllObjByIdLocation returns only templates.
    /// </summary>
    public void ClearTableLocationObject()
    {        
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                "Delete FROM location_object"));
        
        query.CloseAndSync();
    }

    public void DeleteObjFromLocation(ModelLocationObject modelLocationObject)
    {
        DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("delete from location_object where name_object = @name",
            ("@name", modelLocationObject.name_object)).CloseAndSync();
    }

    public void DisableObjFromLocation(ModelLocationObject modelLocationObject)
    {
        // The type is compared as text against enum member names. A type that matches neither
        // branch leaves the database unchanged.
        if (modelLocationObject.type_create_object == eTypeCreateObject.baseObjectAtStartFirstGame.ToString())
        {
            // When no user row has this name yet, the insert has to come first, because the update
            // that follows matches only rows already in location_object.
            if (!GetAllUserDBObject().Exists(o => o.name_object == modelLocationObject.name_object))
            {
                AddNewObjInLocation(modelLocationObject);
            }
            // The bool false formats as False, so the merged read returns this disabled user row
            // in place of the template row with the same name.
            IDBQuery query =
                DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                    "update location_object set enable_object_at_start_game = \"{0}\" where name_object = \"{1}\"", false, EscapeSql(modelLocationObject.name_object)));

            query.CloseAndSync();
        }

        // Objects created during play exist only as user rows, so deleting the row removes them
        // from later reads.
        if (modelLocationObject.type_create_object == eTypeCreateObject.dynamicCreateObjectAtPlayGame.ToString())
        {
            IDBQuery query =
                DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                    "Delete FROM location_object   where name_object = \"{0}\"", EscapeSql(modelLocationObject.name_object)));

            query.CloseAndSync();
        }
    }

    /// <summary>
    /// Reads every user row across all locations with the same positional mapping.
    /// DisableObjFromLocation uses it for its name check, which therefore ignores location_id.
    /// </summary>
    public List<ModelLocationObject> GetAllUserDBObject()
    {
        List<ModelLocationObject> list = new List<ModelLocationObject>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                "select * from location_object"));

        while (query.Read())
        {
            ModelLocationObject model = new ModelLocationObject();

            model.location_object_id = query.GetInt32(0);
            model.pos_x = query.GetDouble(1);
            model.pos_y = query.GetDouble(2);
            model.pos_z = query.GetDouble(3);
            model.location_id = query.GetInt32(4);
            model.name_object = query.GetString(5);
            model.type_create_object = query.GetString(6);
            model.enable_object_at_start_game = bool.Parse(query.GetString(7));
            model.prefab_name = query.GetString(8);
            model.rotation_x = query.GetDouble(10);
            model.rotation_y = query.GetDouble(11);
            model.rotation_z = query.GetDouble(12);
            model.scale_x = query.GetDouble(13);
            model.scale_y = query.GetDouble(14);
            model.scale_z = query.GetDouble(15);

            list.Add(model);
        }

        query.Close();
        return list;
    }

    /// <summary>
    /// Doubles each double quote so the value stays inside a double-quoted SQL literal: a"b becomes
    /// a""b. A null value is returned as null, and string.Format writes it as empty text.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("\"", "\"\"");
    }
}
