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
		AsyncOperation asyncOperation;
		// Yielding the operation resumes this coroutine only once the level has finished loading.
		asyncOperation = Application.LoadLevelAsync("Level");
		yield return asyncOperation;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}

}
