PRAGMA user_version=1;
CREATE TABLE teams (id INTEGER PRIMARY KEY, name TEXT NOT NULL DEFAULT '', short_name TEXT NOT NULL DEFAULT '', siglas_name TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', flag TEXT NOT NULL DEFAULT '', open INTEGER NOT NULL DEFAULT 1, ia INTEGER NOT NULL DEFAULT 70, tactic TEXT NOT NULL DEFAULT '442', selected_shirt INTEGER NOT NULL DEFAULT 0, shirt_type INTEGER NOT NULL DEFAULT 0, col_base TEXT NOT NULL DEFAULT 'FFFFFF', col_overlay TEXT NOT NULL DEFAULT 'FFFFFF', col_pants TEXT NOT NULL DEFAULT 'FFFFFF', col_dorsal TEXT NOT NULL DEFAULT '000000', shirt_type2 INTEGER NOT NULL DEFAULT 0, col_base2 TEXT NOT NULL DEFAULT '000000', col_overlay2 TEXT NOT NULL DEFAULT '000000', col_pants2 TEXT NOT NULL DEFAULT '000000', col_dorsal2 TEXT NOT NULL DEFAULT 'FFFFFF');
CREATE TABLE players (id INTEGER PRIMARY KEY, name TEXT NOT NULL DEFAULT '', id_team INTEGER NOT NULL DEFAULT 0, captain INTEGER NOT NULL DEFAULT 0, rol TEXT NOT NULL DEFAULT 'M', speed INTEGER NOT NULL DEFAULT 70, shoot INTEGER NOT NULL DEFAULT 70, technique INTEGER NOT NULL DEFAULT 70, defense INTEGER NOT NULL DEFAULT 70, strength INTEGER NOT NULL DEFAULT 70, hair_style INTEGER NOT NULL DEFAULT 2, hair_color INTEGER NOT NULL DEFAULT 0, skin INTEGER NOT NULL DEFAULT 1, eyes INTEGER NOT NULL DEFAULT 0, eyebrows INTEGER NOT NULL DEFAULT 0, mouth INTEGER NOT NULL DEFAULT 0, bear INTEGER NOT NULL DEFAULT 0, dorsal INTEGER NOT NULL DEFAULT 5);
CREATE TABLE players_stats (id INTEGER NOT NULL, id_saved_game INTEGER NOT NULL, id_team INTEGER NOT NULL DEFAULT 0, stamina INTEGER NOT NULL DEFAULT 99, stamina_time INTEGER NOT NULL DEFAULT -1, injured INTEGER NOT NULL DEFAULT 0, red_cards INTEGER NOT NULL DEFAULT 0, yellow_cards INTEGER NOT NULL DEFAULT 0, sanction INTEGER NOT NULL DEFAULT 0, lineup INTEGER NOT NULL DEFAULT 0, goals INTEGER NOT NULL DEFAULT 0, assists INTEGER NOT NULL DEFAULT 0, games_played INTEGER NOT NULL DEFAULT 0, average_plus INTEGER NOT NULL DEFAULT 0, powerup INTEGER NOT NULL DEFAULT 0, PRIMARY KEY (id, id_saved_game));
CREATE TABLE competitions (id INTEGER PRIMARY KEY, name TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', league_groups INTEGER NOT NULL DEFAULT 1, parent_competition INTEGER NOT NULL DEFAULT 0, number_classified_teams INTEGER NOT NULL DEFAULT 0, away_home_cup INTEGER NOT NULL DEFAULT 0);
CREATE TABLE competition_teams (id_competition INTEGER NOT NULL, id_team INTEGER NOT NULL, PRIMARY KEY (id_competition, id_team));
CREATE TABLE saved_games (id INTEGER PRIMARY KEY, id_competition INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', user_team INTEGER NOT NULL DEFAULT 0, data INTEGER NOT NULL DEFAULT 1, dificulty INTEGER NOT NULL DEFAULT 0, match_time INTEGER NOT NULL DEFAULT 1, control INTEGER NOT NULL DEFAULT 0, points INTEGER NOT NULL DEFAULT 0, season INTEGER NOT NULL DEFAULT 0, record_id TEXT NOT NULL DEFAULT '');
CREATE TABLE saved_games_competitions (id_saved_game INTEGER NOT NULL, id_competition INTEGER NOT NULL, fase INTEGER NOT NULL DEFAULT 1, round INTEGER NOT NULL DEFAULT 1, PRIMARY KEY (id_saved_game, id_competition));
CREATE TABLE league_groups (id_saved_game INTEGER NOT NULL, id_competition INTEGER NOT NULL, group_number INTEGER NOT NULL DEFAULT 0, id_team INTEGER NOT NULL, points INTEGER NOT NULL DEFAULT 0, goals_favour INTEGER NOT NULL DEFAULT 0, goals_against INTEGER NOT NULL DEFAULT 0, played_games INTEGER NOT NULL DEFAULT 0, won_games INTEGER NOT NULL DEFAULT 0, draw_games INTEGER NOT NULL DEFAULT 0, losed_games INTEGER NOT NULL DEFAULT 0);
CREATE TABLE matches (id INTEGER PRIMARY KEY AUTOINCREMENT, id_saved_game INTEGER NOT NULL, id_competition INTEGER NOT NULL, group_number INTEGER NOT NULL DEFAULT 0, round INTEGER NOT NULL DEFAULT 1, data INTEGER NOT NULL DEFAULT 1, id_team_1 INTEGER NOT NULL, id_team_2 INTEGER NOT NULL, goals_1 INTEGER NOT NULL DEFAULT 0, goals_2 INTEGER NOT NULL DEFAULT 0, played INTEGER NOT NULL DEFAULT 0, penalty_winner INTEGER NOT NULL DEFAULT 0, eliminatoria INTEGER NOT NULL DEFAULT 0);
CREATE TABLE saved_competition_items (id INTEGER PRIMARY KEY, type INTEGER NOT NULL DEFAULT 0, subtype INTEGER NOT NULL DEFAULT 0, item_id INTEGER NOT NULL DEFAULT 0, id_saved_competition INTEGER NOT NULL DEFAULT 0, id_player INTEGER NOT NULL DEFAULT 0);
CREATE TABLE powercards (type INTEGER PRIMARY KEY, num INTEGER NOT NULL DEFAULT 0);
CREATE TABLE store_products (id INTEGER PRIMARY KEY, type INTEGER NOT NULL DEFAULT 5, id_player INTEGER NOT NULL DEFAULT 0, price_gb TEXT NOT NULL DEFAULT '0', price_dolars TEXT NOT NULL DEFAULT '0', icon TEXT NOT NULL DEFAULT '');
CREATE INDEX players_team ON players(id_team);
CREATE INDEX stats_team ON players_stats(id_saved_game, id_team);
CREATE INDEX matches_game ON matches(id_saved_game, data);

INSERT INTO competitions (id,name,icon,league_groups,parent_competition,number_classified_teams,away_home_cup) VALUES
(1,'Continental Cup','continental',8,0,0,1),
(2,'North League','north',1,1,4,0),
(3,'South League','south',1,1,4,0),
(4,'East League','east',1,1,4,0),
(5,'West League','west',1,1,4,0);
INSERT INTO teams (id,name,short_name,siglas_name,icon,flag,open,ia,tactic,selected_shirt,shirt_type,col_base,col_overlay,col_pants,col_dorsal,shirt_type2,col_base2,col_overlay2,col_pants2,col_dorsal2) VALUES
(2,'Norbridge Athletic','Norbridge','NOA','team_2','team_2',1,85,'352',0,8,'66FFFF','F99799','FFFFFF','993300',7,'49008F','993300','49008F','1E9D00'),
(11,'Ironvale City','Ironvale','IRC','team_11','team_11',1,85,'343',0,8,'777777','007F00','FFFFFF','7D001B',0,'F99799','005BA1','F99799','A00035'),
(8,'Redmoor Rovers','Redmoor','RER','team_8','team_8',1,85,'343',0,0,'FFD200','F99799','FFFFFF','007F00',0,'777777','FFFFFF','777777','49008F'),
(14,'Ashford United','Ashford','ASU','team_14','team_14',1,72,'442',0,3,'00FF12','FFFFFF','FFFFFF','F99799',4,'5FB9FF','F99799','5FB9FF','1E9D00'),
(18,'Kingsport Wanderers','Kingsport','KIW','team_18','team_18',1,81,'catenaccio',0,1,'FFFFFF','FF0000','000000','F99799',4,'002973','FF9000','002973','66FFFF'),
(27,'Millbrook Town','Millbrook','MIT','team_27','team_27',1,76,'433',0,1,'00FF12','49008F','FFFFFF','005BA1',4,'FFFFFF','FF0000','FFFFFF','7D001B'),
(74,'Stonehaven FC','Stonehaven','STF','team_74','team_74',1,78,'433',0,6,'FF0000','FFFFFF','FFFFFF','993300',6,'1E9D00','777777','1E9D00','000000'),
(87,'Harbor Lights','Harbor','HAL','team_87','team_87',1,79,'361',0,5,'FF0000','993300','FFFFFF','1E9D00',0,'002973','5FB9FF','002973','FF0000'),
(116,'Southmere Albion','Southmere','SOA','team_116','team_116',1,79,'433',0,7,'7D001B','A00035','FFFFFF','00FF12',2,'7D001B','FFFFFF','7D001B','000000'),
(193,'Sunridge Sporting','Sunridge','SUS','team_193','team_193',1,87,'433',0,6,'66FFFF','1E9D00','FFFFFF','F99799',1,'49008F','1E9D00','49008F','A00035'),
(214,'Copper Bay','Copper','COB','team_214','team_214',1,78,'343',0,3,'FF9000','1E9D00','FFFFFF','FFFFFF',2,'002973','993300','002973','005BA1'),
(3,'Oakfield Rangers','Oakfield','OAR','team_3','team_3',1,78,'433',0,4,'777777','993300','FFFFFF','7D001B',0,'000000','A00035','000000','1E9D00'),
(4,'Dunmore Celtic','Dunmore','DUC','team_4','team_4',1,90,'343',0,3,'777777','5FB9FF','FFFFFF','005BA1',9,'FFD200','FF0000','FFD200','993300'),
(5,'Lakeside Villa','Lakeside','LAV','team_5','team_5',1,86,'442',0,7,'00FF12','FFFFFF','FFFFFF','FFFC00',9,'FFFC00','F99799','FFFC00','A00035'),
(6,'Pinecrest Athletic','Pinecrest','PIA','team_6','team_6',1,70,'451',0,3,'FFD200','007F00','FFFFFF','A00035',2,'005BA1','00FF12','005BA1','993300'),
(7,'Riverton Borough','Riverton','RIB','team_7','team_7',1,89,'343',0,1,'66FFFF','1E9D00','FFFFFF','FFD200',1,'8C00CD','FF0000','8C00CD','FF9000'),
(9,'Eastgate Dynamo','Eastgate','EAD','team_9','team_9',1,67,'catenaccio',0,9,'49008F','002973','FFFFFF','00FF12',7,'FFD200','002973','FFD200','FF9000'),
(10,'Greystone FC','Greystone','GRF','team_10','team_10',1,75,'442',0,9,'49008F','007F00','FFFFFF','FF0000',9,'A00035','00FF12','A00035','8C00CD'),
(12,'Brightwell United','Brightwell','BRU','team_12','team_12',1,68,'433',0,7,'002973','1E9D00','FFFFFF','993300',3,'FFFFFF','FF0000','FFFFFF','002973'),
(13,'Highcliff Town','Highcliff','HIT','team_13','team_13',1,67,'343',0,5,'000000','007F00','FFFFFF','005BA1',2,'FFFC00','49008F','FFFC00','A00035'),
(15,'Marshfield City','Marshfield','MAC','team_15','team_15',1,80,'433',0,5,'5FB9FF','49008F','FFFFFF','A00035',4,'993300','000000','993300','FFFFFF'),
(16,'Thornbury Rovers','Thornbury','THR','team_16','team_16',1,67,'352',0,1,'FFFFFF','FF0000','000000','8C00CD',1,'FF0000','005BA1','FF0000','5FB9FF'),
(17,'Westbrook Olympic','Westbrook','WEO','team_17','team_17',1,80,'343',0,7,'66FFFF','FFFC00','FFFFFF','000000',1,'A00035','5FB9FF','A00035','FFFC00'),
(19,'Glenmoor Academy','Glenmoor','GLA','team_19','team_19',1,79,'442',0,0,'FFFFFF','8C00CD','000000','777777',9,'777777','FFD200','777777','993300'),
(20,'Westhaven Sporting','Westhaven','WES','team_20','team_20',1,68,'433',0,9,'FF0000','777777','FFFFFF','7D001B',7,'002973','FF9000','002973','5FB9FF'),
(21,'Coldwell Athletic','Coldwell','COA','team_21','team_21',1,80,'361',0,9,'F99799','66FFFF','FFFFFF','FF0000',1,'49008F','777777','49008F','FFFFFF'),
(22,'Fairport United','Fairport','FAU','team_22','team_22',1,81,'343',0,5,'FFFFFF','00FF12','000000','7D001B',4,'8C00CD','777777','8C00CD','002973'),
(23,'Bramley Rovers','Bramley','BRR','team_23','team_23',1,70,'433',0,3,'777777','1E9D00','FFFFFF','49008F',5,'007F00','5FB9FF','007F00','F99799'),
(24,'Elmstead City','Elmstead','ELC','team_24','team_24',1,78,'352',0,9,'002973','1E9D00','FFFFFF','FF9000',5,'1E9D00','777777','1E9D00','FFD200'),
(25,'Cresthill FC','Cresthill','CRF','team_25','team_25',1,72,'361',0,2,'A00035','777777','FFFFFF','8C00CD',1,'FFFC00','000000','FFFC00','FF0000'),
(26,'Silverton Town','Silverton','SIT','team_26','team_26',1,80,'433',0,5,'8C00CD','002973','FFFFFF','1E9D00',9,'FF9000','FFD200','FF9000','49008F'),
(28,'Blackrock Albion','Blackrock','BLA','team_28','team_28',1,80,'442',0,5,'5FB9FF','FF0000','FFFFFF','000000',4,'002973','000000','002973','777777'),
(30,'Real Montaro','Real','REM','team_30','team_30',1,86,'343',0,4,'993300','FFFFFF','FFFFFF','A00035',3,'FFD200','F99799','FFD200','1E9D00'),
(31,'Atletico Vessa','Atletico','ATV','team_31','team_31',1,90,'451',0,5,'A00035','000000','FFFFFF','7D001B',1,'F99799','7D001B','F99799','66FFFF'),
(32,'Sporting Lirana','Sporting','SPL','team_32','team_32',1,87,'catenaccio',0,7,'1E9D00','777777','FFFFFF','8C00CD',8,'002973','007F00','002973','FFFFFF'),
(33,'Dinamo Karvik','Dinamo','DIK','team_33','team_33',1,88,'451',0,8,'000000','007F00','FFFFFF','00FF12',8,'002973','FFFC00','002973','66FFFF'),
(34,'Olympique Sarle','Olympique','OLS','team_34','team_34',1,85,'352',0,7,'007F00','FFD200','FFFFFF','00FF12',7,'FF0000','FF9000','FF0000','FFD200'),
(35,'Inter Valdora','Inter','INV','team_35','team_35',1,72,'433',0,5,'FFFFFF','FFD200','000000','66FFFF',3,'993300','49008F','993300','5FB9FF'),
(36,'Ajax Norrholm','Ajax','AJN','team_36','team_36',1,69,'442',0,5,'7D001B','1E9D00','FFFFFF','00FF12',4,'FFD200','FF0000','FFD200','005BA1'),
(37,'Benfica Portela','Benfica','BEP','team_37','team_37',1,88,'361',0,8,'FFFFFF','FFFC00','000000','49008F',6,'FF0000','000000','FF0000','F99799'),
(38,'Union Ostrava','Union','UNO','team_38','team_38',1,90,'catenaccio',0,0,'002973','8C00CD','FFFFFF','FFFFFF',2,'1E9D00','FF0000','1E9D00','FF9000'),
(39,'Galata Kuzey','Galata','GAK','team_39','team_39',1,83,'catenaccio',0,7,'5FB9FF','A00035','FFFFFF','8C00CD',7,'A00035','49008F','A00035','993300'),
(40,'Celtic Ardmore','Celtic','CEA','team_40','team_40',1,84,'catenaccio',0,8,'FF0000','00FF12','FFFFFF','F99799',2,'49008F','66FFFF','49008F','005BA1'),
(41,'Rapid Wendel','Rapid','RAW','team_41','team_41',1,82,'361',0,2,'49008F','66FFFF','FFFFFF','002973',8,'005BA1','FFD200','005BA1','1E9D00'),
(42,'Lokomotiv Ural','Lokomotiv','LOU','team_42','team_42',1,82,'343',0,8,'002973','993300','FFFFFF','8C00CD',0,'1E9D00','FF9000','1E9D00','66FFFF'),
(43,'Standard Liore','Standard','STL','team_43','team_43',1,85,'442',0,9,'FFD200','FFFFFF','FFFFFF','66FFFF',1,'000000','49008F','000000','FFD200'),
(44,'Partizan Drava','Partizan','PAD','team_44','team_44',1,81,'catenaccio',0,6,'FF0000','007F00','FFFFFF','777777',4,'66FFFF','F99799','66FFFF','FF9000'),
(45,'Boca Marino','Boca','BOM','team_45','team_45',1,73,'442',0,5,'8C00CD','777777','FFFFFF','A00035',1,'5FB9FF','FF9000','5FB9FF','8C00CD'),
(294,'Career Stars FC','Career','CAF','team_294','team_294',1,80,'352',0,2,'FF9000','FFFFFF','FFFFFF','002973',3,'A00035','FFFFFF','A00035','000000');
INSERT INTO teams (id,name,short_name,siglas_name,icon,flag,ia,tactic,shirt_type,col_base,col_overlay,col_pants,col_dorsal,shirt_type2,col_base2,col_overlay2,col_pants2,col_dorsal2)
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<289),
pre(k,w) AS (VALUES (0,'Alder'),(1,'Birch'),(2,'Cedar'),(3,'Dale'),(4,'Elm'),(5,'Fern'),(6,'Glen'),(7,'Holly'),(8,'Ivy'),(9,'Juniper'),(10,'Kestrel'),(11,'Larch'),(12,'Maple'),(13,'Nettle'),(14,'Oak'),(15,'Poplar'),(16,'Quarry')),
suf(k,w) AS (VALUES (0,'Town'),(1,'City'),(2,'United'),(3,'Rovers'),(4,'Athletic'),(5,'Wanderers'),(6,'Albion'),(7,'Sporting'),(8,'Rangers'),(9,'Villa'),(10,'Borough'),(11,'Celtic'),(12,'Olympic'),(13,'Dynamo'),(14,'Academy'),(15,'Harriers'),(16,'Corinthians')),
col(k,c) AS (VALUES (0,'FFFFFF'),(1,'000000'),(2,'FF0000'),(3,'7D001B'),(4,'007F00'),(5,'002973'),(6,'005BA1'),(7,'FFFC00'),(8,'FF9000'),(9,'49008F'))
SELECT i, pre.w||'ford '||suf.w, CASE WHEN length(pre.w)<=6 THEN pre.w||'ford' ELSE pre.w END, upper(substr(pre.w,1,2)||substr(suf.w,1,1)), 'team_'||i, 'team_'||i, 60+(i*7)%25, CASE i%4 WHEN 0 THEN '442' WHEN 1 THEN '433' WHEN 2 THEN '451' ELSE '352' END,
 i%10, c1.c, c2.c, 'FFFFFF', '000000', (i+3)%10, c2.c, c1.c, c2.c, 'FFFFFF'
FROM n JOIN pre ON pre.k=i%17 JOIN suf ON suf.k=(i/17)%17 JOIN col c1 ON c1.k=i%10 JOIN col c2 ON c2.k=(i*3+1)%10
WHERE i NOT IN (SELECT id FROM teams);
INSERT INTO competition_teams (id_competition,id_team) VALUES
(2,2),
(2,11),
(2,8),
(2,14),
(2,18),
(2,27),
(2,74),
(2,87),
(3,116),
(3,193),
(3,214),
(3,3),
(3,4),
(3,5),
(3,6),
(3,7),
(4,9),
(4,10),
(4,12),
(4,13),
(4,15),
(4,16),
(4,17),
(4,19),
(5,20),
(5,21),
(5,22),
(5,23),
(5,24),
(5,25),
(5,26),
(5,28),
(1,30),
(1,31),
(1,32),
(1,33),
(1,34),
(1,35),
(1,36),
(1,37),
(1,38),
(1,39),
(1,40),
(1,41),
(1,42),
(1,43),
(1,44),
(1,45),
(1,2),
(1,11),
(1,8),
(1,18),
(1,4),
(1,7),
(1,193),
(1,5),
(1,15),
(1,17),
(1,19),
(1,10),
(1,22),
(1,21),
(1,26),
(1,28);
INSERT INTO players (id,name,id_team,captain,rol,speed,shoot,technique,defense,strength,hair_style,hair_color,skin,eyes,eyebrows,mouth,bear,dorsal)
WITH RECURSIVE k(j) AS (SELECT 0 UNION ALL SELECT j+1 FROM k WHERE j<15),
fn(x,w) AS (VALUES (0,'Adam'),(1,'Bruno'),(2,'Carlos'),(3,'David'),(4,'Emil'),(5,'Felix'),(6,'Gustav'),(7,'Hugo'),(8,'Ivan'),(9,'Jonas'),(10,'Karl'),(11,'Luis'),(12,'Marco'),(13,'Nils'),(14,'Oscar'),(15,'Pablo'),(16,'Rafael'),(17,'Simon'),(18,'Tomas'),(19,'Victor')),
ln(x,w) AS (VALUES (0,'Abbot'),(1,'Barros'),(2,'Castell'),(3,'Dorn'),(4,'Eckert'),(5,'Ferro'),(6,'Garber'),(7,'Holm'),(8,'Ibarra'),(9,'Jansen'),(10,'Kovac'),(11,'Lund'),(12,'Moreau'),(13,'Novak'),(14,'Olsen'),(15,'Pardo'),(16,'Quist'),(17,'Rossi'),(18,'Sauer'),(19,'Toller'),(20,'Ulrich'),(21,'Varga'),(22,'Weber'),(23,'Yates'),(24,'Zeller'),(25,'Alcorn'),(26,'Brandt'),(27,'Crane'),(28,'Delgado'),(29,'Engel')),
base AS (SELECT t.id AS tid, t.ia AS ia, k.j AS j, 100000+t.id*100+k.j AS pid,
 CASE WHEN k.j IN (0,15) THEN 'G' WHEN k.j<=5 THEN 'D' WHEN k.j<=10 THEN 'M' ELSE 'F' END AS rol
 FROM teams t, k WHERE t.id<>294 OR k.j<14)
SELECT pid, fn.w||' '||ln.w, tid, CASE WHEN j=11 THEN 1 ELSE 0 END, rol,
 min(99,ia-23+(pid*7)%13+CASE rol WHEN 'F' THEN 4 WHEN 'M' THEN 2 ELSE 0 END),
 min(99,ia-25+(pid*11)%13+CASE rol WHEN 'F' THEN 10 WHEN 'M' THEN 3 ELSE -6 END),
 min(99,ia-23+(pid*13)%13+CASE rol WHEN 'M' THEN 8 WHEN 'F' THEN 4 ELSE 0 END),
 min(99,ia-25+(pid*17)%13+CASE rol WHEN 'G' THEN 12 WHEN 'D' THEN 10 ELSE -4 END),
 min(99,ia-23+(pid*19)%13+CASE rol WHEN 'G' THEN 6 WHEN 'D' THEN 4 ELSE 0 END),
 (pid*3)%10, pid%5, 1+(pid*7)%5, (pid*5)%4, (pid*3)%4, (pid*7)%5, (pid*11)%5, j+1
FROM base JOIN fn ON fn.x=(tid*7+j*3)%20 JOIN ln ON ln.x=(tid*11+j*7)%30;
INSERT INTO players (id,name,id_team,captain,rol,speed,shoot,technique,defense,strength,hair_style,hair_color,skin,eyes,eyebrows,mouth,bear,dorsal) VALUES
(16065,'Alex Striker',294,1,'F',88,90,86,60,80,3,1,2,1,1,2,0,9),
(16055,'Martin Keane',294,0,'M',84,80,88,70,78,5,2,3,2,0,1,1,8),
(1423,'Gareth Beil',0,0,'M',95,90,91,62,82,4,1,1,1,1,1,0,11),
(1013,'Leo Nessi',0,0,'F',93,95,97,55,70,2,0,2,0,0,2,2,10),
(1419,'Cristiano Romualdo',0,0,'F',94,97,92,60,88,6,0,3,2,2,0,0,7),
(1015,'Neynar',0,0,'F',96,90,95,50,68,7,2,2,1,1,1,1,11);
UPDATE players SET captain=0 WHERE id_team=294 AND id<>16065;
INSERT INTO players (id,name,id_team,captain,rol,speed,shoot,technique,defense,strength,hair_style,hair_color,skin,eyes,eyebrows,mouth,bear,dorsal)
WITH kit(k,pid) AS (VALUES (0,637),(1,4),(2,616),(3,647),(4,16),(5,626),(6,619),(7,34),(8,35),(9,43),(10,504),(11,594),(12,7),(13,482),(14,44),(15,644),(16,588),(17,607),(18,2419),(19,497),(20,1),(21,2),(22,46),(23,1163),(24,589),(25,5976),(26,590),(27,627),(28,14),(29,28),(30,1778),(31,103),(32,612),(33,973),(34,2337),(35,4182),(36,1004),(37,36),(38,18),(39,586),(40,959),(41,642),(42,1033),(43,604))
SELECT pid, 'Kit Model '||pid, 246+k, 0, 'M', 70, 70, 70, 70, 70, (pid*3)%10, pid%5, 1+(pid*7)%5, (pid*5)%4, (pid*3)%4, (pid*7)%5, (pid*11)%5, 10
FROM kit;
INSERT INTO store_products (id,type,id_player,price_gb,price_dolars,icon) VALUES
(1,5,1423,'0','2.99','icon_bale'),
(2,5,1013,'6000','0','icon_messi'),
(3,5,1419,'0','2.99','icon_cristianoronaldo'),
(4,5,1015,'5000','0','icon_neymar');
