/*
 * Three seconds after starting, sends fadeOut to the main camera and SignIn to its own object,
 * then loads the Menu scene a second later.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class LevelLoad : MonoBehaviour
{
	public GameObject startApp;
	public LevelLoad()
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
		Camera.main.SendMessage("fadeOut");
		gameObject.SendMessage("SignIn");
		yield return new WaitForSeconds(1);
		Application.LoadLevel("Menu");
	}

	public virtual void Main()
	{
	}
}
