-- The tables and columns that SQLManagers reads (rating, offline players), in their plainest form.
CREATE TABLE IF NOT EXISTS Raiting (
	ID INT PRIMARY KEY,
	name VARCHAR(64) NOT NULL,
	team INT NOT NULL DEFAULT 0,
	best INT NOT NULL DEFAULT 0,
	alls INT NOT NULL DEFAULT 0,
	farm INT NOT NULL DEFAULT 0,
	`rank` INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS Users (
	ID INT PRIMARY KEY,
	user_name VARCHAR(64) NOT NULL UNIQUE
);
-- Data: the player's JSON, with the player object under "PlayerStat".
CREATE TABLE IF NOT EXISTS UserData (
	ID INT PRIMARY KEY,
	Data TEXT NOT NULL
);
