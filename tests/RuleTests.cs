/*
 * Checks the rules underneath the menu's jobs: the upright window, level wrapping, per-mode tries,
 * records, and saving. Most tests set a mode's fields before Play, throw, then use "hit ground
 * [angle]" to choose where and at what z angle the bottle lands, and wait for the result to be
 * judged.
 */
using System;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
	[Theory]
	[InlineData(345f, 2)]
	[InlineData(29f, 2)]
	[InlineData(31f, 1)]
	[InlineData(330f, 1)]
	public void UprightWindowIsThirtyDegreesEitherWay(float angle, int levelAfter)
	{
		Play(0);
		// At level 1 the target is ground 1. 345 and 29 are within 30 degrees of upright, so they
		// win; 31 is outside and falls, and 330, exactly 30 away, also falls.
		Run(Throw, "wait 0.3", "hit 1 " + angle, "wait 1.2");

		Assert.Equal(levelAfter, Mode(ModelID.Level).Level);
	}

	[Fact]
	public void SecondLookWinsWhenTheBottleStraightenedMeanwhile()
	{
		Play(0);
		// Landing at 40 fails the first look; straightening to 5 before the later look turns it
		// into a win.
		Run(Throw, "wait 0.3", "hit 1 40", "wait 0.15");
		Bottle.rotation = Quaternion.Euler(0f, 0f, 5f);
		Run("wait 1");

		Assert.Equal(2, Mode(ModelID.Level).Level);
	}

	[Fact]
	public void LandingOnAnyGroundButTheTargetIsAFallInLevelModes()
	{
		Play(0);
		Run(Throw, "wait 0.3", "hit 0", "wait 1.2");

		Assert.Equal(1, Mode(ModelID.Level).Level);
		// A fall leaves the level unchanged and adds one try.
		Assert.Equal(1, Mode(ModelID.Level).Tries);
	}

	[Fact]
	public void LevelsWrapOntoTheMapsFromLevel221()
	{
		Mode(ModelID.Level).Level = 220;
		Play(0);
		Assert.False(GameController.instance.checkLoopMap);
		// Levels are one-based, so level 220 starts the bottle at map index 219.
		Assert.Equal(Mode(ModelID.Level).MapInfo[219].PositionX, Bottle.position.x);
		Win("220");

		Assert.Equal(221, Mode(ModelID.Level).Level);
		Assert.True(GameController.instance.checkLoopMap);
		// After level 220 the maps loop, checkLoopMap is set, and level 221 is played on ground
		// "2", whose win marks map index 1.
		Assert.NotNull(Find("2"));
		Assert.True(Mode(ModelID.Level).MapInfo[219].IsWinThisLevel);

		Win("2");

		Assert.Equal(222, Mode(ModelID.Level).Level);
		Assert.True(Mode(ModelID.Level).MapInfo[1].IsWinThisLevel);
	}

	[Fact]
	public void TableModeNeedsAHarderSwipe()
	{
		Play(0);
		// A straight 250-pixel swipe launches the bottle in mode 0, but mode 9 rejects the same
		// swipe and leaves the bottle at Start.
		Run("swipe 540 300 540 550", "wait 0.1");
		Assert.Equal(StatusBottle.Fly, AddForceForObject.instance.sttBot);

		Run("hit Plane", "wait 1.1", "tap _btnGotoMenu");
		Play(9);
		Run("swipe 540 300 540 550", "wait 0.1");

		Assert.Equal(StatusBottle.Start, AddForceForObject.instance.sttBot);
	}

	[Fact]
	public void ChallengeGoesBackToLevelOneAtTheThirtiethTry()
	{
		Mode(ModelID.ChallengeMode).Level = 5;
		Mode(ModelID.ChallengeMode).Tries = 29;
		Play(6);
		Assert.Equal("TRIES 29/30", Text("hudTries"));
		// The fall is the thirtieth try, so the level returns to 1 and the tries to 0.
		Run(Throw, "wait 0.3", "hit Plane", "wait 1.1");

		Assert.Equal(1, Mode(ModelID.ChallengeMode).Level);
		Assert.Equal(0, Mode(ModelID.ChallengeMode).Tries);
		Assert.Equal("TRIES 0/30", Text("hudTries"));
		Run("tap _btnGotoMenu");
		Assert.Equal("HIGHSCORE", Text("txtIsLevel"));
	}

	[Fact]
	public void ChallengeKeepsItsTriesOnAWin()
	{
		Mode(ModelID.ChallengeMode).Tries = 3;
		Play(6);
		Win("1");

		Assert.Equal(3, Mode(ModelID.ChallengeMode).Tries);
		Assert.Equal(2, GameController.instance.Score);
	}

	[Fact]
	public void ImpossibleRestartsAtLevelOneWithNewMaps()
	{
		Mode(ModelID.Impossible).Level = 3;
		Play(2);
		// The old list is kept so NotSame can prove that the fall built a fresh set of 221 maps.
		var maps = Mode(ModelID.Impossible).MapInfo;
		Run(Throw, "wait 0.3", "hit 2", "wait 1.1");

		Assert.Equal(1, Mode(ModelID.Impossible).Level);
		Assert.NotSame(maps, Mode(ModelID.Impossible).MapInfo);
		Assert.Equal(221, Mode(ModelID.Impossible).MapInfo.Count);
	}

	[Fact]
	public void RecordIsCopiedOnTheFirstWinOnlyAndTheBestScoreOnlyRises()
	{
		Mode(ModelID.EndLess).HightScore = 5;
		Play(1);
		Win("1");
		// The record is captured after the first win; Same proves the second win kept it rather
		// than replacing it.
		var record = Mode(ModelID.EndLess).MapInfo[0].ListTemp;
		Win("1");

		Assert.Same(record, Mode(ModelID.EndLess).MapInfo[0].ListTemp);
		Assert.Equal(2, GameController.instance.Score);
		// A score of 2 stays below the stored 5, so the best score is unchanged.
		Assert.Equal(5, Mode(ModelID.EndLess).HightScore);
	}

	[Fact]
	public void SaveGoesRoundTripAndEmptyTextLoadsNothing()
	{
		Game.Flip = 12;
		Mode(ModelID.TableMode).MapInfo[3].ListTemp = new System.Collections.Generic.List<TempBottle> { new TempBottle { RotZ = 90f } };
		SaveLoadDataManager.SaveData(Game);

		GameModes loaded = SaveLoadDataManager.LoadData();

		// Comparing the serialized text checks every field at once, including the nested ListTemp.
		Assert.Equal(GameModes.CreateToJSON(Game), GameModes.CreateToJSON(loaded));
		Assert.Equal(ModelID.TableMode, loaded.Modes[9].ModesID);
		Assert.Equal(90f, loaded.Modes[9].MapInfo[3].ListTemp[0].RotZ);
		Assert.Null(GameModes.CreateFromJSON(""));
		Assert.Null(GameModes.CreateFromJSON(null));
		// Malformed text throws JsonException or a subtype, while empty or null text gives null.
		Assert.ThrowsAny<JsonException>(() => GameModes.CreateFromJSON("{"));
	}

	[Fact]
	public void NewGameHasEveryModeAtLevelOneAndOnlyTheFirstBottle()
	{
		Assert.Equal(Enum.GetValues<ModelID>(), Game.Modes.ConvertAll(m => m.ModesID));
		Assert.All(Game.Modes, m => Assert.Equal(1, m.Level));
		// Modes appear in enum order, each with its own fixed isLevel flag.
		Assert.Equal(new[] { true, false, true, true, true, false, false, true, false, false }, Game.Modes.ConvertAll(m => m.isLevel));
		Assert.All(Game.Modes, m => Assert.Equal(221, m.MapInfo.Count));
		Assert.True(Game.ListBottles[0].IsActive);
		Assert.DoesNotContain(Game.ListBottles.GetRange(1, Game.ListBottles.Count - 1), b => b.IsActive);
		Assert.Equal(1, Game.CountBottle);
	}
}
