using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh on the engine stand-in, with the scenes that the example builds.
public class GameTest {
	public GameTest (){
		Engine.Reset();
		Engine.BuildScene = Scenes.Build;
	}

	// Runs frames of 1/30 s for the given seconds.
	protected static void Run (float seconds){
		for(int i = 0; i < seconds * 30; i++) Engine.Frame(1 / 30f);
	}
	protected static T Find<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
