using UnityEngine;
using Xunit;

public class OpeningTests : GameTest {
	[Fact]
	public void AdBannerShowsInMenuHidesInTheRaceAndOutlivesSceneLoads (){
		// Set to zero first, so the -1 seen later can only come from the game.
		Screen.sleepTimeout = 0;
		GameManager.GameType = "TimeTrial";
		Engine.Load("Splash");
		AdBanner banner = Find<AdBanner>("AdControl");
		Run(4.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(banner.visible);
		Assert.Equal(-1, Screen.sleepTimeout);
		Application.LoadLevel("Loading");
		Run(0.1f);
		Assert.Equal("Level", Application.loadedLevelName);
		// The banner is not destroyed by the loads of Loading and Level.
		Assert.True(banner);
		Assert.False(banner.visible);
	}

	[Fact]
	public void LogoFadesAtThreeSecondsAndLoadsSplashTwoLater (){
		Engine.Load("Logo");
		ScreenFade fade = Find<ScreenFade>("Logo");
		Run(2.9f);
		Assert.False(fade.fadedOut);
		Run(0.2f);
		Assert.True(fade.fadedOut);
		Run(1.8f);
		Assert.Equal("Logo", Application.loadedLevelName);
		Run(0.3f);
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void SplashFadesTheCameraAndSignsInAtThreeSecondsThenLoadsMenu (){
		Engine.Load("Splash");
		ScreenFade fade = Find<ScreenFade>("Main Camera");
		GameServices services = Find<GameServices>("Splash");
		Run(2.9f);
		Assert.False(fade.fadedOut || services.signedIn);
		Run(0.2f);
		Assert.True(fade.fadedOut && services.signedIn);
		Assert.Equal("Splash", Application.loadedLevelName);
		Run(1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PropsRotateEachFromARandomPhase (){
		Rotate[] props = { new GameObject("Coin").AddComponent<Rotate>(), new GameObject("Star").AddComponent<Rotate>() };
		foreach(Rotate prop in props) prop.speed = new Vector3(0, 90, 0);
		// A zero-length frame runs Start and Update without turning, which leaves only each prop's
		// random starting phase, between 0 and 90.
		Engine.Frame(0);
		float phase = props[0].transform.eulerAngles.y;
		Assert.InRange(phase, 0, 90);
		Assert.NotEqual(phase, props[1].transform.eulerAngles.y);
		// One 1 s frame at 90 degrees per second turns the prop 90 degrees.
		Engine.Frame(1);
		Assert.Equal(phase + 90, props[0].transform.eulerAngles.y, 3);
	}

	[Fact]
	public void GarageCameraOrbitsTheCarAndLooksAtItsGroundPoint (){
		Transform car = new GameObject("Car").transform;
		car.position = new Vector3(10, 0.5f, 20);
		CarCamAround orbit = new GameObject("Main Camera").AddComponent<CarCamAround>();
		orbit.target = car;
		// Frames of 0.1 s ease the whole way to the orbit point.
		Engine.Frame(0.1f);
		Assert.Equal(0.25f, orbit.transform.position.y, 3);
		for(int i = 1; i < 20; i++) Engine.Frame(0.1f);
		// After 2 s the orbit angle is -105 degrees: 5 m from the car.
		Vector3 at = orbit.transform.position;
		// cos 15° is 0.96593 and sin 15° is 0.25882, so the camera ends 5 m from the car across
		// the ground.
		Assert.Equal(10 + 5 * 0.96593f, at.x, 3);
		Assert.Equal(20 + 5 * 0.25882f, at.z, 3);
		Assert.InRange(at.y, 1.2f, 1.25f);
		Assert.Equal(-105, orbit.transform.eulerAngles.y, 2);
	}
}
