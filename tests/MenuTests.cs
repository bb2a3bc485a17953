/*
 * Checks the main menu's jobs, each test beginning from a freshly started game with its own
 * temporary save folder, since xUnit builds a new GameTest per test. Tests drive the game through
 * text commands, then read the menu's UI texts, the live game state, and the JSON written to disk
 * by Saved(). Test parallelization is off for the assembly, so the shared console capture and the
 * static game objects are never used by two tests at once.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs of the main menu, each from the start.
/// </summary>
public class MenuTests : GameTest
{
	[Fact]
	public void MenuOpensWithTheModeTheFlipsAndTheLevelAndSlidesTheButtonsIn()
	{
		// The wait lets the buttons' slide-in finish before their positions are checked.
		Run("wait 1");

		Assert.Equal("Level Mode", Text("txtNameMode"));
		Assert.Equal("0/50 Flip", Text("txtScore"));
		Assert.Equal("LEVEL", Text("txtIsLevel"));
		Assert.Equal("1", Text("txtHieghtScore"));
		Assert.Equal(1820f, Find("btnExit").transform.position.y, 2);
		Assert.Equal(200f, Find("btnShop").transform.position.y, 2);
	}

	[Fact]
	public void NextModeShowsItsHighScoreAndIsSaved()
	{
		Run("tap _btnChangeModes");

		Assert.Equal(ModelID.EndLess, Game.ModesReal);
		Assert.Equal("EndLess Mode", Text("txtNameMode"));
		Assert.Equal("HIGHSCORE", Text("txtIsLevel"));
		// Saved() reads the file on disk, so this proves the mode change was written and not only
		// held in memory.
		Assert.Equal(ModelID.EndLess, Saved().ModesReal);
	}

	[Fact]
	public void ModePanelSlidesItsButtonsInAndSelectingAModeClosesIt()
	{
		// The resting height is taken before the panel opens, so the test can check that the
		// button sits 1920 below it while the panel is open and comes back when the panel closes.
		Transform button = MainMenuController.instance.ListbtnChangeMode[0].transform;
		float restingY = button.position.y;
		Run("tap _btnOpen_BackChangeMode", "wait 1");
		Assert.NotNull(Find("PanelChangeMode"));
		Assert.Equal(restingY - 1920f, button.position.y, 2);

		// The assertions show that index 6 selects ChallengeMode.
		Run("tap _btnSelectMode 6");

		Assert.Equal(ModelID.ChallengeMode, Game.ModesReal);
		Assert.Equal("Challenge Mode", Text("txtNameMode"));
		Assert.Null(Find("PanelChangeMode"));
		Assert.Equal(restingY, button.position.y, 2);
		Assert.Equal(90f, Find("IMAGEMODES").transform.eulerAngles.z);
	}

	[Fact]
	public void PlayOpensTheModesSceneWithItsGrounds()
	{
		// Run returns only what was logged during these commands, so earlier sounds can't satisfy
		// the alert check.
		string log = Run("tap _btnChangeModes", "tap _btnPlay", "wait 0.1");

		Assert.Equal("2EndLess", SceneManager.GetActiveScene().name);
		Assert.Contains("Sound plays: alert", log);
		Assert.NotNull(Find("0"));
		Assert.NotNull(Find("1"));
		Assert.Equal(0f, Bottle.position.x);
	}

	[Fact]
	public void BackToMenuKeepsOneOfEachObjectThatLivesAcrossScenes()
	{
		Play(0);
		Run("tap _btnGotoMenu", "wait 0.1");

		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		// Uses == rather than Assert.Null so that Unity's overloaded equality counts a destroyed
		// controller as null.
		Assert.True(GameController.instance == null);
		// Single fails on zero or on duplicates, so returning to the menu must neither lose nor
		// re-create these scene-surviving objects.
		Assert.Single(PlayerLoop.FindAll<InitializeGame>());
		Assert.Single(PlayerLoop.FindAll<GameManager>());
		Assert.Single(PlayerLoop.FindAll<MusicBackGround>());
		Assert.Equal("Level Mode", Text("txtNameMode"));
	}

	[Fact]
	public void ShopShowsOwnedBottlesAndThePriceOfLockedOnesAndCloses()
	{
		Run("tap _btnOpenShop");
		Assert.NotNull(Find("bottleImage0"));
		Assert.Null(Find("bottlePrice0"));
		Assert.Null(Find("bottleImage1"));
		Assert.Equal("50 Flips", Text("bottlePrice1"));

		// The same button both opens and closes the shop.
		Run("tap _btnOpenShop");

		Assert.Null(Find("panelShop"));
	}

	[Fact]
	public void BuyingNeedsTheFlipsTakesTheExactPriceAndChoosingAnOwnedBottleClosesTheShop()
	{
		Run("tap _btnOpenShop");
		// A new game has no flips, so the purchase is refused with an alert and the bottle stays
		// locked.
		string log = Run("tap _btnBuyBottle 1");
		Assert.Contains("Sound plays: alert", log);
		Assert.False(Game.ListBottles[1].IsActive);

		// Fifty is exactly bottle 1's listed price, so the purchase leaves 0 flips; the score then
		// shows 100 as its target, which is the next bottle's price.
		Game.Flip = 50;
		Run("tap _btnBuyBottle 1");
		Assert.True(Game.ListBottles[1].IsActive);
		Assert.Equal(0, Game.Flip);
		Assert.Equal("0/100 Flip", Text("txtScore"));
		Assert.Equal("100 Flips", Text("bottlePrice2"));
		Assert.True(Saved().ListBottles[1].IsActive);

		// Tapping an already-owned bottle selects it and closes the shop instead of buying again.
		Run("tap _btnBuyBottle 1");

		Assert.Equal(1, Saved().IndexBottleReal);
		Assert.Null(Find("panelShop"));
	}

	[Fact]
	public void SoundButtonTurnsMusicAndSoundsOffAndOn()
	{
		// Rate is tapped while sound is off to show that no sound plays.
		string off = Run("tap _btnSoundAndMusic", "tap _btnRate");
		Assert.Contains("Music stops: music", off);
		Assert.DoesNotContain("Sound plays", off);

		string on = Run("tap _btnSoundAndMusic");

		Assert.Contains("Music plays: music", on);
		Assert.Contains("Sound plays: alert", on);
	}

	[Fact]
	public void RateAndMoreGamesOpenTheStore()
	{
		string log = Run("tap _btnRate", "tap _btnGameMore");

		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.bottleflipgame", log);
		Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", log);
	}

	[Fact]
	public void ScreenshotEndsAsAPngInThePictureFolder()
	{
		// Comparing listings taken before and after the tap ignores older files, and Single
		// demands exactly one new file; it is deleted before the asserts so a failure leaves
		// nothing behind.
		string[] before = Directory.GetFiles("/mnt/sdcard/DCIM/Inde/");
		Run("tap _btnScreenShot");

		string shot = Directory.GetFiles("/mnt/sdcard/DCIM/Inde/").Except(before).Single();
		byte[] png = File.ReadAllBytes(shot);
		File.Delete(shot);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Empty(Directory.GetFiles(dataPath, "screenshot*"));
	}

	[Fact]
	public void ShareSendsTheTextWithAScreenshot()
	{
		string log = Run("tap _btnShare");

		Assert.Contains("Share: Become the master of flip NOW ! Good game for you... with", log);
		Assert.True(File.Exists(Path.Combine(dataPath, "share.png")));
	}

	[Fact]
	public void RewardedVideoGivesTenFlips()
	{
		Run("tap _btnGetCoin");

		Assert.Equal(10, Game.Flip);
		Assert.Equal("10/50 Flip", Text("txtScore"));
	}

	[Theory]
	[InlineData("tap _btnExit")]
	[InlineData("key escape")]
	public void ExitAndBackKeyQuitAndSave(string command)
	{
		// The flips are changed only in memory, so finding 7 in the file proves that quitting
		// saves; Do gives false for both commands.
		Game.Flip = 7;

		Assert.False(Program.Do(command));
		Assert.Equal(7, Saved().Flip);
	}

	[Fact]
	public void ProgressIsKeptAcrossStarts()
	{
		Play(0);
		Win("1");
		Run("key escape");

		// The environment variable still points at the same folder, so the restart loads the saved
		// progress: one win took the level to 2 and earned 1 flip.
		Program.Start();
		Run("wait 0.1");

		Assert.Equal(2, Mode(ModelID.Level).Level);
		Assert.Equal(1, Game.Flip);
		Assert.Equal("2", Text("txtHieghtScore"));
		Assert.True(Mode(ModelID.Level).MapInfo[0].IsWinThisLevel);
	}
}
