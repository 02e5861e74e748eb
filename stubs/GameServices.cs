// Stand-in for the game services (sign-in and leaderboard are not rebuilt): it signs the local player in
// and records the scores submitted.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameServices : MonoBehaviour {
	public bool signedIn;
	public List<long> scores = new List<long>();

	public virtual void SignIn (){
		signedIn = true;
		Console.WriteLine("local player signed in");
	}

	public virtual void submit_scores (long score){
		scores.Add(score);
		Console.WriteLine("leaderboard: score " + score + " submitted");
	}
}
