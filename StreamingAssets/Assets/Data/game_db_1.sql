-- The game DB (content); the game copies it to persistentDataPath/Assets/Data/game_db_1.bytes when missing.
-- Tables read with "select *" keep the column order their readers index.
CREATE TABLE info_common (id INTEGER PRIMARY KEY, key TEXT, value INTEGER);
INSERT INTO info_common VALUES (1, 'percent_reward_progress_2', 50), (2, 'percent_reward_progress_3', 100);

-- The locations whose content the game has.
CREATE TABLE info_location (id INTEGER PRIMARY KEY, name_location TEXT);
INSERT INTO info_location VALUES (1, 'Location_01'), (2, 'Location_02');
-- Listed, but its files are not shipped: the planet map offers to download it, and the game restarts after.
INSERT INTO info_location VALUES (3, 'Location_03');

-- Same columns as location_object of the user DB.
CREATE TABLE location_object_base (id INTEGER PRIMARY KEY, pos_x REAL, pos_y REAL, pos_z REAL, location_id INTEGER,
	name_object TEXT, type_create_object TEXT, enable_object_at_start_game TEXT, prefab_name TEXT, object_upgrade_id INTEGER DEFAULT 1,
	rotation_x REAL, rotation_y REAL, rotation_z REAL, scale_x REAL, scale_y REAL, scale_z REAL);
INSERT INTO location_object_base VALUES (1, 0, 0, 0, 1, 'House', 'baseObjectAtStartFirstGame', 'True', 'House', 1, 0, 0, 0, 1, 1, 1);

-- Prices in hard currency by name: the boosters of the shop and the bought reward attempts.
CREATE TABLE purchases_common (id INTEGER PRIMARY KEY, name TEXT, currency_hard INTEGER);
INSERT INTO purchases_common VALUES (1, 'booster_Hummer', 10), (2, 'booster_ChangeItem', 10), (3, 'booster_Combo_S', 5), (4, 'booster_Combo_M', 8),
	(5, 'booster_Combo_L', 10), (6, 'booster_Combo_XL', 12), (7, 'booster_Combo_XXL', 15), (8, 'booster_Combo_S_M', 12), (9, 'booster_Combo_L_XXL', 20),
	(10, 'S_Reward_Attempts_Paid', 5), (11, 'M_Reward_Attempts_Paid', 9), (12, 'L_Reward_Attempts_Paid', 12);

-- Continue offers when out of moves, in the order they are offered; boosters are eBooster names or ''.
CREATE TABLE purchase_out_of_moves (id INTEGER PRIMARY KEY, count_currency_hard INTEGER, move_count INTEGER, booster_1 TEXT, booster_2 TEXT);
INSERT INTO purchase_out_of_moves VALUES (1, 9, 5, '', ''), (2, 19, 5, 'booster_Combo_S', ''), (3, 29, 5, 'booster_Combo_S', 'booster_Combo_M');

CREATE TABLE in_app_purchase (id INTEGER PRIMARY KEY, count INTEGER, price TEXT, sale_id INTEGER, sale_percent INTEGER);
INSERT INTO in_app_purchase VALUES (1, 50, '$2.99', 0, 0), (2, 100, '$4.99', 0, 0), (3, 220, '$9.99', 0, 10), (4, 480, '$19.99', 0, 20),
	(5, 1300, '$49.99', 0, 30), (6, 2800, '$99.99', 0, 40);
CREATE TABLE in_app_purchase_bonus_pack (id INTEGER PRIMARY KEY, id_in_app_purchase INTEGER, name_reward TEXT, count_reward INTEGER);
INSERT INTO in_app_purchase_bonus_pack VALUES (1, 5, 'booster_Hummer', 2), (2, 6, 'booster_Hummer', 5), (3, 6, 'booster_ChangeItem', 5);

CREATE TABLE info_game_event (id INTEGER PRIMARY KEY, type_game_event TEXT);
INSERT INTO info_game_event VALUES (1, 'KING_SHELLS'), (2, 'THREE_STEPS'), (3, 'MARATHON');
-- The progress (levels won) each phase needs.
CREATE TABLE info_game_event_condition (id INTEGER PRIMARY KEY, type_game_event TEXT, phase INTEGER, condition INTEGER);
INSERT INTO info_game_event_condition VALUES (1, 'KING_SHELLS', 1, 3), (2, 'KING_SHELLS', 2, 6), (3, 'KING_SHELLS', 3, 10), (4, 'THREE_STEPS', 1, 3);
CREATE TABLE info_game_event_reward (id INTEGER PRIMARY KEY, type_game_event TEXT, phase INTEGER, name_reward TEXT, count_reward INTEGER);
INSERT INTO info_game_event_reward VALUES (1, 'KING_SHELLS', 1, 'soft', 100), (2, 'KING_SHELLS', 2, 'hard', 5), (3, 'KING_SHELLS', 2, 'booster_Hummer', 1),
	(4, 'KING_SHELLS', 3, 'hard', 10), (5, 'KING_SHELLS', 3, 'booster_ChangeItem', 2), (6, 'THREE_STEPS', 1, 'soft', 200), (7, 'THREE_STEPS', 1, 'hard', 10);
CREATE TABLE info_marathon_cup_reward (id INTEGER PRIMARY KEY, type_mathon_cup TEXT, min_place INTEGER, max_place INTEGER, name_reward TEXT,
	count_reward INTEGER);
INSERT INTO info_marathon_cup_reward VALUES (1, 'MARATHON_CUP_STONE', 1, 3, 'soft', 100), (2, 'MARATHON_CUP_STONE', 4, 10, 'soft', 50),
	(3, 'MARATHON_CUP_BRONZE', 1, 3, 'hard', 5), (4, 'MARATHON_CUP_BRONZE', 4, 10, 'soft', 100);

CREATE TABLE info_sector_fortune_wheel (id INTEGER PRIMARY KEY, type_sector TEXT, weight REAL);
CREATE TABLE info_reward_for_fortune_wheel (id INTEGER PRIMARY KEY, id_sector_number INTEGER, name_reward TEXT, count_reward INTEGER);
CREATE TABLE info_reward_for_daily_bonus (id INTEGER PRIMARY KEY, id_day INTEGER, name_reward TEXT, count_reward INTEGER);

-- Prizes for finishing an episode (location name + "_0" + episode number).
CREATE TABLE info_reward_episode_completed (id INTEGER PRIMARY KEY, location_name TEXT, reward_name TEXT, count INTEGER);
INSERT INTO info_reward_episode_completed VALUES (1, 'Location_01_01', 'soft', 100), (2, 'Location_01_01', 'resource_1', 2),
	(3, 'Location_01_02', 'soft', 150), (4, 'Location_01_02', 'hard', 5), (5, 'Location_01_03', 'soft', 200), (6, 'Location_01_03', 'booster_Hummer', 1);

-- Timed rewards: how long each waits, and the prizes of a chest (one per slot, chosen by weight).
CREATE TABLE info_reward_with_time (id INTEGER PRIMARY KEY, type_reward TEXT, wait_time_seconds INTEGER);
INSERT INTO info_reward_with_time VALUES (1, 'eReward_chest_s', 900), (2, 'eReward_chest_m', 3600), (3, 'eReward_chest_l', 10800),
	(4, 'eReward_chest_xl', 28800), (5, 'eReward_chest_xxl', 86400), (6, 'eReward_hard_currency', 0);
CREATE TABLE info_reward_in_chest (id INTEGER PRIMARY KEY, type_reward TEXT, slot INTEGER, prize_type TEXT, amount_min INTEGER, amount_max INTEGER,
	weight REAL);
INSERT INTO info_reward_in_chest VALUES (1, 'eReward_chest_s', 1, 'soft', 20, 40, 1), (2, 'eReward_chest_s', 2, 'resource_1', 1, 2, 1),
	(3, 'eReward_chest_s', 2, 'resource_2', 1, 2, 1), (4, 'eReward_chest_m', 1, 'soft', 40, 80, 1), (5, 'eReward_chest_m', 2, 'resource_1', 2, 3, 1),
	(6, 'eReward_chest_m', 2, 'resource_3', 2, 3, 1), (7, 'eReward_chest_l', 1, 'soft', 80, 120, 1), (8, 'eReward_chest_l', 2, 'resource_2', 3, 4, 1),
	(9, 'eReward_chest_l', 3, 'booster_Hummer', 1, 1, 1), (10, 'eReward_chest_xl', 1, 'soft', 120, 200, 1), (11, 'eReward_chest_xl', 2, 'resource_4', 3, 5, 1),
	(12, 'eReward_chest_xl', 3, 'hard', 2, 4, 1), (13, 'eReward_chest_xxl', 1, 'soft', 200, 300, 1), (14, 'eReward_chest_xxl', 2, 'resource_5', 4, 6, 1),
	(15, 'eReward_chest_xxl', 3, 'hard', 5, 8, 1), (16, 'eReward_chest_xxl', 4, 'booster_ChangeItem', 1, 2, 1);

-- Match-3 shell rewards: by how the shell was opened (eTypeOpeningShell), and preset ones for a try of a level.
CREATE TABLE info_reward_in_shell (id INTEGER PRIMARY KEY, type_opening_shell TEXT, name_reward TEXT, count_reward INTEGER, weight REAL);
INSERT INTO info_reward_in_shell VALUES (1, 'free', 'soft', 10, 5), (2, 'free', 'resource_1', 1, 3), (3, 'free', 'booster_Hummer', 1, 1),
	(4, 'ads', 'soft', 20, 5), (5, 'ads', 'resource_2', 1, 3), (6, 'ads', 'booster_ChangeItem', 1, 1),
	(7, 'purchase', 'soft', 30, 5), (8, 'purchase', 'hard', 2, 3), (9, 'purchase', 'booster_Hummer', 1, 2);
CREATE TABLE info_reward_in_shell_for_level (id INTEGER PRIMARY KEY, number_level INTEGER, number_try INTEGER, name_reward TEXT, count_reward INTEGER);
INSERT INTO info_reward_in_shell_for_level VALUES (1, 1, 1, 'soft', 10), (2, 1, 2, 'resource_1', 1), (3, 1, 3, 'booster_Hummer', 1);

-- Location 01: the rock the third task clears and a fish that lives in the location from the start.
INSERT INTO location_object_base VALUES (2, 3, -1, 10, 1, 'Rock', 'baseObjectAtStartFirstGame', 'True', 'Rock', 1, 0, 0, 0, 1, 1, 1),
	(3, 0, -3, 12, 1, 'Fish_01', 'dynamicCreateObjectAtPlayGame', 'True', 'TA_Ch_FishSimple02', 1, 0, 0, 0, 1, 1, 1);
