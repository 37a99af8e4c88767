/*
 * Runs each game job end to end as xUnit tests against the shared players and state tables, so
 * every test begins with both tables emptied. Tests seed data through Game.Sql and Game.Saved,
 * drive the game with Do, Until and Screen, and then assert on the shown lines ("scene N" first,
 * then label, text, object and sound lines) and on the rows read back with Game.Rows. The score
 * and lives are static fields on MouseController, so they carry over between games.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the game, each played through the host against the real database. World
/// (x, y) shows at screen pixel ((x / 20 + 1) * 512, (y / 15 + 1) * 384).</summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this wipe runs before each one. Without it,
	/// saves and scores from one test would show up in the next.
	/// </summary>
	public GameTests() => Game.Sql("DELETE FROM players; DELETE FROM state");

	/// <summary>
	/// Keeps only the label lines and drops the first two, so the comparisons see just the mode
	/// headings and the score rows. The result is lazy and reads the array only when it is
	/// enumerated.
	/// </summary>
	static IEnumerable<string> Labels(string[] shown) => shown.Where(l => l.StartsWith("label ")).Skip(2);

	[Fact]
	public void SignInNeedsAUsernameAndQuitEndsTheGame()
	{
		Game game = new Game();
		game.Do("click Play Game");
		Assert.Equal("scene 0", game.Screen()[0]);
		game.Do("type ann", "click Play Game");
		Assert.Equal("scene 1", game.Screen()[0]);
		game.Do("click Back", "click Quit");
		Assert.True(game.ended);
	}

	[Theory]
	[InlineData("Classic Mode", 2)]
	[InlineData("Arcade Mode", 4)]
	[InlineData("Ninja Mode", 5)]
	[InlineData("Slice Mode", 6)]
	[InlineData("High Scores", 7)]
	[InlineData("Your Scores", 8)]
	[InlineData("Back", 0)]
	public void ModeMenuResetsScoreAndLivesAndOpensTheButtonsScene(string button, int scene)
	{
		// Non-default values are set first so that the reset to score 0 and 3 lives can be seen
		// after any button is clicked.
		MouseController.score = 7;
		MouseController.lives = 1;
		Game game = Game.SignedIn();
		game.Do("click " + button);
		Assert.Equal("scene " + scene, game.Screen()[0]);
		Assert.Equal((0, 3), (MouseController.score, MouseController.lives));
	}

	[Fact]
	public void ModeMenuOffersLoadOnlyForThisUsernamesSave()
	{
		// Bob's save must not offer Load to the signed-in player. Ann's save is written only after
		// the menu is already shown, so the menu has to be reopened before Load appears.
		Game.Sql("INSERT INTO state VALUES ('bob', 'Arcade', 0, 3, 50, 0, 0, 2)");
		Game game = Game.SignedIn();
		Assert.DoesNotContain("button Load", game.Screen());
		Game.Saved("Ninja", 0, 3, 50, (0, 0, 2));
		game.Do("click Back", "type ann", "click Play Game");
		Assert.Contains("button Load", game.Screen());
		game.Do("click Load");
		Assert.Equal("scene 5", game.Screen()[0]);
	}

	[Fact]
	public void ClassicRoundCountsDownThenASliceScoresAndAMissedFruitCostsALife()
	{
		Game game = Game.SignedIn();
		game.Do("click Classic Mode");
		Assert.Contains("text 3", game.Screen());
		Assert.Contains("sound gong", game.Until("text SLICE!!!", 4));
		string[] sliced = game.Slice("Apple", "Lemon", "Pineapple");
		// Either score is accepted, because the test does not fix which of the three fruits gets
		// sliced.
		Assert.Contains(sliced, l => l == "label Score: 1" || l == "label Score: 10");
		Assert.Contains(Engine.scene, o => o.name is "appleS" or "lemonS" or "pineappleS");
		Assert.Contains(Engine.scene, o => o.name.StartsWith("splash"));
		// After 4.5 seconds the splash objects must be gone, and a missed fruit then costs one
		// life.
		game.Do("wait 4.5");
		Assert.DoesNotContain(Engine.scene, o => o.name.StartsWith("splash"));
		Assert.Contains("sound liveMinus", game.Until("label Lives: 2"));
	}

	[Fact]
	public void ArcadeRoundShowsItsClockWarnsAtFiveSecondsAndEndsAtZero()
	{
		Game game = Game.SignedIn();
		game.Do("click Arcade Mode");
		game.Until("text 179 sec", 7);
		Assert.Contains("sound timeSound", game.Until("text 5 sec", 180));
		game.Until("scene 3", 6);
	}

	[Fact]
	public void SliceRoundLastsSixtyFiveSecondsAndThrowsNoBomb()
	{
		Game game = Game.SignedIn();
		game.Do("click Slice Mode");
		game.Until("text 59 sec", 7);
		List<string> shown = game.Until("scene 3", 62);
		Assert.Contains("text 1 sec", shown);
		Assert.Contains(shown, l => l.StartsWith("object Apple") || l.StartsWith("object Lemon") || l.StartsWith("object Pineapple"));
		Assert.DoesNotContain(shown, l => l.StartsWith("object Bomb"));
	}

	[Theory]
	[InlineData("Arcade", 0)]
	[InlineData("Ninja", 20)]
	public void SlicedBombInATimedRoundSoundsThenChangesTheScoreASecondLater(string mode, int after)
	{
		// A bomb (type 4) at world (0, 0) shows at pixel (512, 384), which is exactly where the
		// mouse presses. The score of 30 holds until a second after the hit: Arcade then shows 0
		// and Ninja shows 20.
		Game.Saved(mode, 30, 3, 60, (0, 0, 4));
		Game game = Game.SignedIn();
		game.Do("click Load", "mouse 512 384", "down");
		string[] hit = game.Screen();
		Assert.Contains("sound bomb", hit);
		Assert.Contains("label Score: 30", hit);
		Assert.InRange(Game.Clock(hit), 58, 60);
		game.Do("up", "wait 1");
		Assert.Contains("label Score: " + after, game.Screen());
	}

	[Fact]
	public void SlicedBombEndsAClassicRoundWithItsSound()
	{
		// In Classic the same hit ends the round at once, keeping its score of 4.
		Game.Saved("Classic", 4, 2, 0, (0, 0, 4));
		Game game = Game.SignedIn();
		game.Do("click Load", "mouse 512 384", "down");
		string[] over = game.Screen();
		Assert.Equal("scene 3", over[0]);
		Assert.Contains("label Your Score: 4", over);
		Assert.Contains("sound bomb", over);
	}

	[Fact]
	public void SavingReplacesThisUsernamesSaveWithARowForEachFruitAndBomb()
	{
		// After loading, S must replace the save with one row per object, keeping each position.
		// Bob's row stays untouched. The rows are ordered by object_type, so the expected order is
		// 2, 3, 4.
		Game.Saved("Arcade", 12, 3, 60, (5, 5, 2), (-5, 0, 3), (0, 8, 4));
		Game.Sql("INSERT INTO state VALUES ('bob', 'Slice', 1, 3, 9, 1, 1, 1)");
		Game game = Game.SignedIn();
		game.Do("click Load", "wait 0.5", "key S");
		Assert.Equal(new[] { "Arcade 12 3 5 5 2", "Arcade 12 3 -5 0 3", "Arcade 12 3 0 8 4" },
			Game.Rows("SELECT game_type, score, live, object_xpos, object_ypos, object_type FROM state WHERE username = 'ann' ORDER BY object_type"));
		Assert.InRange(int.Parse(Assert.Single(Game.Rows("SELECT DISTINCT time FROM state WHERE username = 'ann'"))), 58, 60);
		Assert.Single(Game.Rows("SELECT * FROM state WHERE username = 'bob'"));
	}

	[Fact]
	public void LoadingRestoresAClassicRoundInPlaceWithoutCountdownAndDeletesTheSave()
	{
		// World (5, 5) maps to pixel ((5/20+1)*512, (5/15+1)*384) = (640, 512), and (-5, 0) maps
		// to (384, 384). The empty "text " line shows that no countdown runs.
		Game.Saved("Classic", 40, 2, 0, (5, 5, 2), (-5, 0, 3));
		Game game = Game.SignedIn();
		game.Do("click Load");
		string[] shown = game.Screen();
		Assert.Contains("label Score: 40", shown);
		Assert.Contains("label Lives: 2", shown);
		Assert.Contains("text ", shown);
		game.Do("wait 1");
		Assert.Empty(Game.Rows("SELECT * FROM state"));
		shown = game.Screen();
		Assert.Contains("object Apple 640 512", shown);
		Assert.Contains("object Lemon 384 384", shown);
	}

	[Fact]
	public void GameOverAtNoLivesStoresTheClassicScoreAndListsThePlayers()
	{
		// Ann's last life goes when her fruit is missed. Her Classic score is then appended after
		// bob's row; the four score columns are Classic, Arcade, Ninja and Slice.
		Game.Sql("INSERT INTO players VALUES ('bob', 12, 0, 0, 0)");
		Game.Saved("Classic", 7, 1, 0, (0, 5, 2));
		Game game = Game.SignedIn();
		game.Do("click Load");
		List<string> over = game.Until("label Game Over");
		Assert.Contains("label Your Score: 7", over);
		Assert.Contains("label Username: bob - Score: 12", over);
		Assert.DoesNotContain("sound bomb", over);
		Assert.Equal(new[] { "bob 12 0 0 0", "ann 7 0 0 0" }, Game.Rows("SELECT * FROM players"));
		game.Do("click Back to Game Menu");
		Assert.Equal("scene 1", game.Screen()[0]);
	}

	[Theory]
	[InlineData("Arcade", "ann 0 9 0 0")]
	[InlineData("Ninja", "ann 0 0 9 0")]
	[InlineData("Slice", "ann 0 0 0 9")]
	public void TimedRoundEndsWithTheGongAndStoresTheScoreUnderItsMode(string mode, string row)
	{
		// A clock of 2 ends the round quickly, and the 9 lands in the column for the chosen mode.
		Game.Saved(mode, 9, 3, 2, (0, 8, 2));
		Game game = Game.SignedIn();
		game.Do("click Load");
		Assert.Contains("sound gong2", game.Until("label Game Over", 4));
		Assert.Equal(new[] { row }, Game.Rows("SELECT * FROM players"));
	}

	[Fact]
	public void HighScoresShowTheTopFiveNonZeroScoresOfEachPlayedMode()
	{
		// "c" scores 0 and "a" is sixth, so neither is listed. Arcade and Ninja have no non-zero
		// scores, so they get no heading at all.
		foreach ((string name, int score) in new[] { ("a", 5), ("b", 50), ("c", 0), ("d", 30), ("e", 20), ("f", 10), ("g", 40) })
			Game.Sql("INSERT INTO players VALUES (@p0, @p1, 0, 0, 0)", name, score);
		Game.Sql("INSERT INTO players VALUES ('h', 0, 0, 0, 7)");
		Game game = Game.SignedIn();
		game.Do("click High Scores");
		string[] shown = game.Screen();
		Assert.Equal(new[] { "label Classic Mode", "label Username: b - Score: 50", "label Username: g - Score: 40",
			"label Username: d - Score: 30", "label Username: e - Score: 20", "label Username: f - Score: 10",
			"label Slice Mode", "label Username: h - Score: 7" }, Labels(shown));
		game.Do("click Back");
		Assert.Equal("scene 1", game.Screen()[0]);
	}

	[Fact]
	public void YourScoresShowOnlyTheSignedInPlayersScores()
	{
		// Ann's zero scores and bob's row are left out.
		Game.Sql("INSERT INTO players VALUES ('ann', 3, 0, 0, 0), ('bob', 9, 0, 6, 0), ('ann', 0, 0, 4, 0)");
		Game game = Game.SignedIn();
		game.Do("click Your Scores");
		Assert.Equal(new[] { "label Classic Mode", "label Username: ann - Score: 3", "label Ninja Mode",
			"label Username: ann - Score: 4" }, Labels(game.Screen()));
		game.Do("click Back");
		Assert.Equal("scene 1", game.Screen()[0]);
	}

	[Fact]
	public void SideLinesRemoveWhatCrossesThemWithoutCostingALife()
	{
		// World x of -20 and 20 map to pixel x of 0 and 1024. Objects there are removed and no
		// life is lost.
		Game.Saved("Classic", 0, 3, 0, (-20, 0, 2), (20, 5, 3), (0, 0, 1));
		Game game = Game.SignedIn();
		game.Do("click Load");
		string[] shown = game.Screen();
		Assert.DoesNotContain(shown, l => l.StartsWith("object Apple") || l.StartsWith("object Lemon"));
		Assert.Contains("object Pineapple 512 384", shown);
		Assert.Contains("label Lives: 3", shown);
	}

	[Fact]
	public void ClassicGivesOneBonusLifeWhileTheScoreIsInTheHundreds()
	{
		// At 100 the lives rise from 2 to 3, and the miss brings them back to 2. A further second
		// at 100 must not give the bonus a second time.
		Game.Saved("Classic", 100, 2, 0, (0, 8, 2));
		Game game = Game.SignedIn();
		string shown = game.Do("click Load", "screen", "screen");
		Assert.Contains("sound livePlus", shown);
		Assert.Contains("label Lives: 3", shown);
		game.Until("label Lives: 2");
		game.Do("wait 1");
		Assert.Contains("label Lives: 2", game.Screen());
	}
}
