using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// Null when the enemy's renderer has no texture set.
	/// </summary>
	static string Shown (string enemy){
		Texture shown = GameObject.Find(enemy).GetComponent<Renderer>().material.mainTexture;
		return shown ? shown.name : null;
	}

	[Fact]
	public void LoadingSceneLoadsTheLevel (){
		GameManager.GameType = "TimeTrial";
		Engine.Load("Loading");
		// One frame is enough because the queued load runs at the end of Frame.
		Engine.Frame(1 / 30f);
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void BackFromHelpShowsTheMainMenuAndFromAPanelMovesBack (){
		GameObject menu = new GameObject("Main Menu"), help = new GameObject("Help"), bar = new GameObject("Bottom Bar");
		bar.AddComponent<Animation>()["BottomBar"].length = 1;
		menu.SetActive(false);
		BackButton back = help.AddComponent<BackButton>();
		back.isHelp = true;
		back.BackGO = help;
		back.MainMenu = menu;
		back.BottomBar = bar;
		// With isHelp set, Back reopens the main menu and starts the bottom bar's 1 s slide.
		back.Back();
		Assert.True(menu.activeSelf && bar.animation.IsPlaying("BottomBar"));
		Assert.False(help.activeSelf);

		GameObject garage = new GameObject("Garage");
		// Without isHelp, Back reaches this panel's MoveBackPanel, which reopens Help.
		garage.AddComponent<MoveBackPanel>().BackTo = help;
		back = garage.AddComponent<BackButton>();
		back.BackGO = garage;
		back.Back();
		Assert.True(help.activeSelf);
		Assert.False(garage.activeSelf);
	}

	[Fact]
	public void MissionMapOffersTheFirstEnemyThenTheOneAfterEachWin (){
		Engine.Load("Menu");
		Run(0.1f);
		Assert.Equal("Racer 1", GameObject.FindWithTag("Available").name);
		Assert.Equal("Racer 1 glow", Shown("Racer 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Mission"));

		// A stored Win marks an enemy as beaten. The boss's win shows on the map, but Racer 2, the
		// one after the beaten Racer 1, is the one offered.
		PlayerPrefs.SetString("Racer 1", "Win");
		PlayerPrefs.SetString("Boss", "Win");
		Engine.Load("Menu");
		Run(0.1f);
		Assert.Equal("Racer 1 beaten", Shown("Racer 1"));
		Assert.Equal("Racer 2", GameObject.FindWithTag("Available").name);
		Assert.Equal("Racer 2 glow", Shown("Racer 2"));
		// Half a second later the offered enemy has blinked from glow to dim.
		Run(0.5f);
		Assert.Equal("Racer 2 dim", Shown("Racer 2"));
		Assert.Equal("Boss beaten", Shown("Boss"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
	}

	[Fact]
	public void BriefingIsTypedLetterByLetterAfterTheSlideInAndClearedOnSlideOut (){
		Engine.Load("Menu");
		MissionGUI briefing = Find<MissionGUI>("Briefing");
		// 0.9 s is still inside the 1 s MissionLeft slide, so nothing is typed yet.
		Run(0.9f);
		Assert.Null(Scenes.At(briefing.LabelR));
		string typed = "";
		for(int i = 0; i < 90; i++){
			Engine.Frame(1 / 30f);
			string now = Scenes.At(briefing.LabelR) ?? "";
			// Each frame adds at most one letter, and each letter plays one typing sound.
			Assert.True(now == typed || now.Length == typed.Length + 1);
			typed = now;
		}
		Assert.StartsWith(typed, "Defeat the two Racers\n To Challenge Boss");
		Assert.True(typed.Length > 5);
		Assert.Equal(typed.Length, briefing.audio.oneShotsPlayed);

		// Sliding out clears the text, and when shown again after the slide it starts empty.
		briefing.animation.Play("MissionRight");
		Run(0.1f);
		Assert.Null(Scenes.At(briefing.LabelR));
		Run(1);
		briefing.show = true;
		Engine.Frame(1 / 30f);
		Assert.Equal("", Scenes.At(briefing.LabelR));
	}
}
