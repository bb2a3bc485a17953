using System.Collections.Generic;
using Observer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs of the game scene, each from the start.
/// </summary>
public class GameSceneTests : GameTest
{
	[Fact]
	public void ShortSwipeCancelsAndALongOneThrowsAndRecordsTheFlight()
	{
		Play(0);
		Run("swipe 540 300 540 400", "wait 0.2");
		Assert.Equal(StatusBottle.Start, AddForceForObject.instance.sttBot);
		Assert.Equal(1f, Bottle.position.y, 3);

		Run(Throw, "wait 0.2");

		Assert.Equal(StatusBottle.Fly, AddForceForObject.instance.sttBot);
		Assert.True(Bottle.position.y > 1f);
		Assert.True(Bottle.position.x > 0f);
		Assert.InRange(AddForceForObject.instance.ListTempTG.Count, 9, 12);
	}

	[Fact]
	public void UprightLandingWinsTheLevelAndBuildsTheNextGround()
	{
		Play(0);
		string log = Run(Throw, "wait 0.3", "hit 1 10", "wait 1");

		ModesDetail level = Mode(ModelID.Level);
		Assert.Contains("Sound plays: win", log);
		Assert.Equal(2, level.Level);
		Assert.Equal(1, Game.Flip);
		Assert.Equal(1, GameController.instance.Score);
		Assert.Equal(1, level.HightScore);
		Assert.True(level.MapInfo[0].IsWinThisLevel);
		Assert.NotEmpty(level.MapInfo[0].ListTemp);
		Assert.Equal(540f, level.MapInfo[0].vector1X);
		Assert.Equal(level.MapInfo[2].PositionX, Find("2").transform.position.x);
		Assert.Equal("1/50 Flip", Text("hudFlip"));
		Assert.Equal("2", Text("hudHieghtScore"));
		Assert.NotNull(Find("winStar"));
	}

	[Fact]
	public void DroneModeWinPutsTheBottleBack()
	{
		Play(8);
		Win("Drone");

		Assert.Equal(1, GameController.instance.Score);
		Assert.Equal(new Vector3(0.09f, 3.73f, 0.5f), Bottle.position);
		Assert.Equal("SCORE", Text("hudIsLevel"));
	}

	[Fact]
	public void CityModeStillsTheWindWhileTheBottleSettlesAndRestoresItOnAWin()
	{
		Play(7);
		Run(Throw, "wait 0.3", "hit 1");
		Assert.Equal(0f, WindController.instance.windStrength);

		Run("wait 1");

		Assert.Equal(20f, WindController.instance.windStrength);
		Assert.Equal(2, Mode(ModelID.CityMode).Level);

		// A bottle still sliding at the first look is checked again; the wind comes back all the same.
		Run(Throw, "wait 0.3", "hit 2");
		Bottle.GetComponent<Rigidbody>().velocity = new Vector3(0.1f, 0f, 0f);
		Run("wait 0.4");
		Bottle.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Run("wait 1");

		Assert.Equal(20f, WindController.instance.windStrength);
		Assert.Equal(3, Mode(ModelID.CityMode).Level);
	}

	[Fact]
	public void FallCountsATryShowsTheFailPanelAndTheNextTouchRetries()
	{
		Play(0);
		Run(Throw, "wait 0.3", "hit Plane 80", "wait 1.1");

		Assert.Equal(1, Mode(ModelID.Level).Tries);
		Assert.Equal(GameOver.Die, GameController.instance.isDie);
		Assert.Equal("TRIES 1", Text("hudTries"));
		Assert.NotNull(Find("panelFail"));

		GameController before = GameController.instance;
		Run("swipe 10 10 10 10", "wait 0.1");

		Assert.NotSame(before, GameController.instance);
		Assert.Equal("1Level", SceneManager.GetActiveScene().name);
		Assert.Equal("TRIES 1", Text("hudTries"));
		Assert.Null(Find("panelFail"));
	}

	[Fact]
	public void CameraGlidesToTheBottleAfterAWinAndShakesOnAFall()
	{
		Play(0);
		Win("1");
		Transform camera = Find("Main Camera").transform;
		Assert.Equal(Bottle.position.x, camera.position.x, 2);

		Vector3 still = camera.position;
		Run(Throw, "wait 0.3", "hit Plane", "wait 0.2");

		Assert.Equal(StatusCamera.Fail, CameraFollow.instance.sttCam);
		Assert.NotEqual(still, camera.position);
	}

	[Fact]
	public void WonThrowIsReplayedWhenTheSceneOpensAgain()
	{
		Play(1);
		Win("1");
		int flight = Mode(ModelID.EndLess).MapInfo[0].ListTemp.Count;
		Run(Throw, "wait 0.3", "hit Plane", "wait 1.1", "swipe 10 10 10 10", "wait 0.1");

		Assert.True(GameController.instance.isShowRecord);
		Vector3 first = Find("Replay Bottle").transform.position;
		Run("wait 0.2");
		Assert.NotEqual(first, Find("Replay Bottle").transform.position);

		Run("wait " + (flight * 0.02f + 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));

		Assert.Null(Find("Replay Bottle"));
	}

	[Fact]
	public void WonThrowIsReplayedPastTheLastMapOnTheWrappedMap()
	{
		Mode(ModelID.Level).Level = 222;
		Mode(ModelID.Level).MapInfo[2].IsWinThisLevel = true;
		Mode(ModelID.Level).MapInfo[2].ListTemp = new List<TempBottle> { new TempBottle(), new TempBottle() };
		Run("tap _btnPlay", "wait 0.02");

		Assert.NotNull(Find("Replay Bottle"));
	}

	[Fact]
	public void SwipeHintSlidesFromTheWonSwipeAndAgainImageReplaysIt()
	{
		Play(1);
		Win("1");
		Run(Throw, "wait 0.3", "hit Plane", "wait 1.1", "swipe 10 10 10 10", "wait 0.5");

		Transform hand = Find("Hand").transform;
		Assert.Equal(new Vector3(540f, 300f, 0f), GameController.instance.StartPos);
		Assert.True(hand.position.y > 300f && hand.position.y < 700f);

		Run("wait 0.4", "tap againImage");
		Assert.InRange(hand.position.y, 300f, 320f);
		Run("wait 0.2");
		Assert.True(hand.position.y > 320f);

		Run("wait 0.4");

		Assert.Null(Find("Hand"));
	}

	[Fact]
	public void DecorationsLoopAndTheDroneStopsOnTheBottleAndGoesOn()
	{
		Play(8);
		Transform cloud = Find("Cloud").transform, drone = Find("Drone").transform;
		Vector3 cloudAt = cloud.position, droneAt = drone.position;
		Run("wait 1");
		Assert.True(cloud.position.x > cloudAt.x);
		Assert.NotEqual(droneAt, drone.position);
		Run("wait 19.1");
		Assert.True(cloud.position.x < cloudAt.x + 1f);

		Win("Drone");
		Vector3 stopped = drone.position;
		Run("wait 0.5");
		Assert.Equal(stopped, drone.position);
		Transform star = Find("winStar").transform;
		float starY = star.position.y;
		Run("leave Drone", "wait 0.5");

		Assert.NotEqual(stopped, drone.position);
		Assert.NotEqual(starY, star.position.y);
	}

	[Fact]
	public void InGameUiIsTheMenuCanvasAndLogsTheScreen()
	{
		string log = Run("tap _btnOpen_BackChangeMode", "tap _btnSelectMode 8", "tap _btnPlay", "wait 0.1");

		Assert.Contains("Analytics screen: play map DroneMode", log);
		Assert.Single(PlayerLoop.FindAll<MainMenuController>());
		Assert.Equal("Drone Mode", Text("txtNameMode"));

		Run("tap _btnOpenShop");

		Assert.Equal(new Vector3(240f, 1000f, 0f), Find("bottleImage0").transform.position);
	}

	[Fact]
	public void WindPushesTheFlyingBottleInCityModeOnly()
	{
		Play(7);
		Run("swipe 540 300 540 700", "wait 0.5");
		Assert.True(Bottle.position.x > 0.5f);

		Run("hit Plane", "wait 1.1", "tap _btnGotoMenu");
		Play(0);
		Run("swipe 540 300 540 700", "wait 0.5");

		Assert.Equal(0f, Bottle.position.x, 3);
	}

	[Fact]
	public void EventsReachEveryListenerOfTheirIdWithSenderAndParam()
	{
		List<object> heard = new List<object>();
		GameManager.instance.RegisterListener((EventID)0, (sender, param) => heard.Add(sender));
		GameManager.instance.RegisterListener((EventID)0, (sender, param) => heard.Add(param));
		GameManager.instance.RegisterListener((EventID)1, (sender, param) => heard.Add("other"));

		GameManager.instance.PostEvent((EventID)0, "flip");
		GameManager.instance.PostEvent((EventID)0);

		Assert.Equal(new object[] { GameManager.instance, "flip", GameManager.instance, null }, heard);
	}
}
