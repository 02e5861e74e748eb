/*
 * Three seconds after starting, sends fadeOut to its own object and, two seconds later, loads the
 * Splash scene.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class LoadSplash : MonoBehaviour
{
	public LoadSplash()
	{
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(Load());
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator Load()
	{
		yield return new WaitForSeconds(3);
		gameObject.SendMessage("fadeOut");
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Splash");
	}

	public virtual void Main()
	{
	}
}
