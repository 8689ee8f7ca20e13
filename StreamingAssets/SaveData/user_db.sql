-- The user DB a new player starts with (the player's progress); the game copies it to
-- persistentDataPath/Assets/Data/user_db.bytes on the first run.
CREATE TABLE profile (id INTEGER PRIMARY KEY, local_name_user TEXT, soft_currency_count INTEGER, head_currency_count INTEGER,
	life_count INTEGER, current_level INTEGER, count_session INTEGER, last_time_enter_game TEXT, language_localization TEXT,
	name_current_font TEXT, already_connected_facebook INTEGER);
INSERT INTO profile VALUES (1, '', 500, 50, 5, 1, 0, '', '', 'ALS Malina', 0);

CREATE TABLE resources (id INTEGER PRIMARY KEY, name TEXT, count INTEGER);
INSERT INTO resources VALUES (1, 'resource_1', 0), (2, 'resource_2', 0), (3, 'resource_3', 0), (4, 'resource_4', 0), (5, 'resource_5', 0);

CREATE TABLE booster (id INTEGER PRIMARY KEY, name TEXT, count INTEGER);
INSERT INTO booster VALUES (1, 'booster_Hummer', 1), (2, 'booster_ChangeItem', 1), (3, 'booster_Combo_S', 0), (4, 'booster_Combo_M', 0),
	(5, 'booster_Combo_L', 0), (6, 'booster_Combo_XL', 0), (7, 'booster_Combo_XXL', 0), (8, 'booster_Combo_S_M', 0), (9, 'booster_Combo_L_XXL', 0);

CREATE TABLE player_prefs (id INTEGER PRIMARY KEY, key TEXT UNIQUE, value TEXT);
INSERT INTO player_prefs (key, value) VALUES ('Flag_ExecutedVideo_Intro1', 'False'), ('Flag_ExecutedVideo_Intro2', 'False'),
	('Flag_ExecutedTutorial_Planets', 'False'), ('Show_Default_Cursor', 'False');

-- Read by column index: 0 id, 1-3 pos, 4 location_id, 5 name_object, 6 type_create_object,
-- 7 enable_object_at_start_game (True/False), 8 prefab_name, 9 object_upgrade_id, 10-12 rotation, 13-15 scale.
CREATE TABLE location_object (id INTEGER PRIMARY KEY AUTOINCREMENT, pos_x REAL, pos_y REAL, pos_z REAL, location_id INTEGER,
	name_object TEXT, type_create_object TEXT, enable_object_at_start_game TEXT, prefab_name TEXT, object_upgrade_id INTEGER DEFAULT 1,
	rotation_x REAL, rotation_y REAL, rotation_z REAL, scale_x REAL, scale_y REAL, scale_z REAL);

-- Read by column index; complate holds True/False.
CREATE TABLE time_control (id INTEGER PRIMARY KEY AUTOINCREMENT, start_timer TEXT, finish_timer TEXT, complate TEXT, type_timer TEXT);

-- The chapters of the planet map; location_id is the eNameLocation value plus one.
CREATE TABLE info_planet (location_id INTEGER PRIMARY KEY, location_name TEXT, location_enable INTEGER, location_activate INTEGER,
	need_unlock INTEGER, progress INTEGER);
INSERT INTO info_planet VALUES (1, 'Location_01', 1, 1, 0, 0), (2, 'Location_02', 0, 0, 0, 0), (3, 'Location_03', 0, 0, 0, 0),
	(4, 'Location_04', 0, 0, 0, 0), (5, 'Location_05', 0, 0, 0, 0);

CREATE TABLE task (id INTEGER PRIMARY KEY AUTOINCREMENT, name_task TEXT UNIQUE, name_location TEXT, complate INTEGER);
INSERT INTO task (name_task, name_location, complate) VALUES ('Task_01', 'Location_01', 0), ('Task_02', 'Location_01', 0), ('Task_03', 'Location_01', 0);

-- Buildings and their parts; a part shows as the child named sub_object_name + "_" + upgrade_now.
CREATE TABLE object (object_id INTEGER PRIMARY KEY, object_name TEXT);
INSERT INTO object VALUES (1, 'House');
CREATE TABLE sub_object (sub_object_id INTEGER PRIMARY KEY, object_id INTEGER, sub_object_name TEXT UNIQUE, upgrade_now INTEGER, max_upgrade INTEGER);
INSERT INTO sub_object VALUES (1, 1, 'House_Roof', 0, 2), (2, 1, 'House_Wall', 0, 2);

CREATE TABLE reward_with_time (id INTEGER PRIMARY KEY AUTOINCREMENT, type_reward TEXT, status_reward TEXT, start_date_timer TEXT,
	after_match3_level INTEGER);
