-- The game's database: players holds one row per finished game, with the score under its mode's
-- column; state holds a saved round, one row per fruit or bomb. Positions are whole numbers,
-- because the load paths read them back with int.Parse.
CREATE DATABASE IF NOT EXISTS fruit_slice;
USE fruit_slice;

CREATE TABLE IF NOT EXISTS players (
  username VARCHAR(255) NOT NULL,
  classic_score INT NOT NULL DEFAULT 0,
  arcade_score INT NOT NULL DEFAULT 0,
  ninja_score INT NOT NULL DEFAULT 0,
  slice_score INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS state (
  username VARCHAR(255) NOT NULL,
  game_type VARCHAR(16) NOT NULL,
  score INT NOT NULL,
  live INT NOT NULL,
  time INT NOT NULL,
  object_xpos INT NOT NULL,
  object_ypos INT NOT NULL,
  object_type INT NOT NULL
);
