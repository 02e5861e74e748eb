/*
 * Loads the Level scene asynchronously on start; Start runs as a coroutine waiting on that load.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadLevel : MonoBehaviour
{
	public LoadLevel()
	{
	}

	public virtual IEnumerator Start()
	{
		yield return Application.LoadLevelAsync("Level");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}

}
