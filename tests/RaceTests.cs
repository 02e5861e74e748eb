using UnityEngine;
using Xunit;

public class RaceTests : GameTest {
	CarGUI hud;
	PlayerCar_Script me;
	AICar_Script enemy;

	// The menus' choice, the race scene, and its start signal.
	void Race (string type){
		GameManager.GameType = type;
		GameManager.EnemyName = "Racer 2";
		GameManager.isBoss = false;
		GameManager.MissionPrize = 500;
		// Index 1 picks Racer 2's car and picture.
		CarActivator.EnemyIndex = EnemyPicLoader.EnemyIndex = 1;
		Engine.Load("Level");
		hud = Find<CarGUI>("Player");
		me = hud.GetComponent<PlayerCar_Script>();
		GameObject enemyCar = GameObject.FindWithTag("Enemy");
		// Null in a time trial, where no enemy car is active.
		enemy = enemyCar ? enemyCar.GetComponent<AICar_Script>() : null;
		hud.SendMessage("StartNow");
		Engine.Frame(1 / 30f);
	}
	void Click (Rect r){
		// The click lands one pixel inside the rect's top left corner, and the first button drawn
		// under it takes the click.
		Engine.click = new Vector3(r.x + 1, r.y + 1, 0);
		Engine.Frame(1 / 30f);
	}
	void Escape (){
		Engine.keyUp = KeyCode.Escape;
		Engine.Frame(1 / 30f);
	}

	[Fact]
	public void ActivatorsShowThePlayerCarAndTheChosenEnemyButNoEnemyInTimeTrial (){
		Race("Mission");
		Assert.True(hud.gameObject.activeSelf);
		Assert.Equal("Racer 2 car", enemy.gameObject.name);
		Race("TimeTrial");
		Assert.Null(enemy);
	}

	[Fact]
	public void CheckpointsPassedInOrderCountLapsAndTheStartResetsThem (){
		Race("TimeTrial");
		Transform[] checkpoints = hud.GetComponent<CarCheckpoint>().checkPointArray;
		// Starting at the second checkpoint counts nothing, because checkpoints must be passed in
		// order.
		hud.transform.position = checkpoints[1].position;
		Engine.Frame(0);
		Assert.Equal(0, CarCheckpoint.currentCheckpoint);
		// Passes checkpoints 0,1,2,3,0,1,2. The first four make lap 1, and the next three leave
		// the next checkpoint at 3.
		for(int i = 0; i < 7; i++){
			hud.transform.position = checkpoints[i % 4].position;
			Engine.Frame(0);
		}
		Assert.Equal(1, CarCheckpoint.currentLap);
		Assert.Equal(3, CarCheckpoint.currentCheckpoint);
		hud.transform.position = checkpoints[3].position;
		Engine.Frame(0);
		Assert.Equal(2, CarCheckpoint.currentLap);
		Assert.Equal(0, CarCheckpoint.currentCheckpoint);
		// A new race resets the static lap count.
		Race("TimeTrial");
		Assert.Equal(0, CarCheckpoint.currentLap);
	}

	[Fact]
	public void HudShowsSpeedGearAndTimer (){
		Race("TimeTrial");
		hud.rigidbody.velocity = new Vector3(10, 0, 0);
		Engine.Frame(125);
		Assert.Equal("33", Scenes.At(hud.SpeedR));
		// The gear is 10 m/s floored by 10, which gives 1, plus one, which gives 2. The timer
		// shows the 125 s frame as 02:05:00.
		Assert.Equal("2", Scenes.At(hud.GearR));
		Assert.Equal("02:05:00", Scenes.At(hud.timerR));
	}

	[Theory]
	[InlineData(16, "Racer 2", 10)]
	[InlineData(15, "Racer 2", 7)]
	[InlineData(14, "Racer 2", 7)]
	[InlineData(13, "Racer 2", 20)]
	[InlineData(10, "Player", 20)]
	[InlineData(9, "Player", 20)]
	public void LeaderIsShownOnTopAndTheEnemyIsRubberBanded (int enemyWayPoint, string leader, float enemySpeed){
		// The player stays at 10 waypoints, and a tie goes to the player. An enemy 6 or more ahead
		// is slowed to half of 20. One 4 or 5 ahead keeps its speed of 7. One 3 or fewer ahead, or
		// behind, is boosted back to 20.
		Race("Mission");
		me.myWayPoint = 10;
		enemy.myWayPoint = enemyWayPoint;
		enemy.speed = 7;
		Engine.Frame(0);
		Assert.Equal(leader, Scenes.At(hud.Name1));
		Assert.Equal(leader == "Player" ? "player" : "Racer 2", Scenes.At(hud.UpRect));
		Assert.Equal(leader == "Player" ? "Racer 2" : "Player", Scenes.At(hud.Name2));
		Assert.Equal(enemySpeed, enemy.speed);
	}

	[Fact]
	public void PauseAndHelpStopTimeAndAudioAndEachBlocksTheOther (){
		Race("Mission");
		Escape();
		Assert.True(Time.timeScale == 0 && AudioListener.pause && !me.enabled);
		Click(hud.ResumeR);
		Assert.True(Time.timeScale == 1 && !AudioListener.pause && me.enabled);

		Click(hud.HelpR);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("help", Scenes.At(hud.HelpInfoR));
		Escape();
		// While help is open, Escape and the pause button do nothing, and help closes only through
		// its own button.
		Click(hud.PauseR);
		Assert.False(hud.ShowPause);
		Click(hud.HelpR);
		Assert.Equal(1, Time.timeScale);

		Click(hud.PauseR);
		// Likewise, while paused the help button does nothing.
		Click(hud.HelpR);
		Assert.Null(Scenes.At(hud.HelpInfoR));
		Click(hud.MainMenuR);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Time.timeScale == 1 && !AudioListener.pause);
	}

	[Fact]
	public void MissionWinStoresTheWinAdvancesAfterTheBossAndPaysOnce (){
		Race("Mission");
		// Beating the boss advances the mission count.
		GameManager.isBoss = true;
		me.myWayPoint = 10;
		Engine.Frame(0);
		// Lap 2 ends the race. After 1.3 s the win is stored, and 2 s more return to the menu with
		// one rank and the 500 prize, paid only once.
		CarCheckpoint.currentLap = 2;
		Run(1.3f);
		Assert.True(hud.win && !hud.lose);
		Assert.Equal("Win", PlayerPrefs.GetString("Racer 2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
		Run(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Rank"));
		Assert.Equal(500, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
	}

	[Fact]
	public void LossAndTimeTrialEndWithoutPrizeAndTheTimeTrialSubmitsItsScore (){
		Race("Race");
		me.myWayPoint = 10;
		// The enemy two waypoints ahead makes this race a loss.
		enemy.myWayPoint = 12;
		Engine.Frame(0);
		CarCheckpoint.currentLap = 2;
		Run(3.3f);
		Assert.True(hud.lose && !hud.win);
		Assert.Equal("Menu", Application.loadedLevelName);

		Race("TimeTrial");
		GameServices leaderboard = Find<GameServices>("abc");
		// One 61.5 s frame puts the timer there. The submitted score is 61000, and it is submitted
		// once.
		Engine.Frame(61.5f);
		CarCheckpoint.currentLap = 2;
		Run(3.3f);
		Assert.True(hud.TimeTrial);
		Assert.Equal(61000, leaderboard.scores[0]);
		Run(2.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Single(leaderboard.scores);
		Assert.Equal(0, PlayerPrefs.GetInt("Rank") + PlayerPrefs.GetInt("Money"));

		// Paused on the time trial screen, its menu button resumes time and audio too.
		Race("TimeTrial");
		CarCheckpoint.currentLap = 2;
		Run(1.3f);
		Escape();
		Click(hud.MenuR);
		Assert.True(Application.loadedLevelName == "Menu" && Time.timeScale == 1 && !AudioListener.pause);
	}
}
