/*
 * Types out a mission message once the MissionLeft animation ends. Enabling clears the text and
 * starts CheckAnim, which waits that clip's length, sets show and starts DisplayText. DisplayText
 * appends one character per random delay and plays a type sound. OnGUI draws the text scaled from
 * a 1280x800 layout and clears it while MissionRight plays.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MissionGUI : MonoBehaviour
{
	public float native_width;
	public float native_height;
	private string textToDisplay;
	public AudioClip typeAudio;
	public string BossName;
	public float yieldMin;
	public float yieldMax;
	private string typeWriterText;
	private bool showText;
	public Rect LabelR;
	public GUISkin mySkin;
	public bool show;

	public MissionGUI()
	{
		native_width = 1280f;
		native_height = 800f;
		textToDisplay = "Defeat the two Racers" + "\n " + "To Challenge Boss";
		yieldMin = 0.05f;
		yieldMax = 0.25f;
		LabelR = new Rect(0f, 0f, 0f, 0f);
	}

	public virtual void Start()
	{
	}

	public virtual void OnGUI()
	{
		// Scale maps the 1280x800 layout to the screen, e.g. a 640x400 screen gives 0.5 on each
		// axis.
		Vector3 scale = new Vector3(Screen.width / native_width, Screen.height / native_height, 1f);
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, scale);
		if (show && textToDisplay.Length > 0)
		{
			GUI.Label(LabelR, typeWriterText, mySkin.customStyles[3]);
		}
		if (animation.IsPlaying("MissionRight"))
		{
			show = false;
			typeWriterText = string.Empty;
		}
	}

	public virtual IEnumerator DisplayText(string text)
	{
		showText = true;
		int i = 0;
		char[] chars = text.ToCharArray();
		for (int cnt = chars.Length; i < cnt; i++)
		{
			// If show turns false, the remaining characters are skipped with no delay.
			if (show)
			{
				typeWriterText += chars[i];
				audio.PlayOneShot(typeAudio, 0.3f);
				yield return new WaitForSeconds(UnityEngine.Random.Range(yieldMin, yieldMax));
			}
		}
	}

	public virtual IEnumerator CheckAnim()
	{
		yield return new WaitForSeconds(animation["MissionLeft"].length);
		show = true;
		StartCoroutine_Auto(DisplayText(textToDisplay));
	}

	public virtual void OnEnable()
	{
		typeWriterText = string.Empty;
		StartCoroutine_Auto(CheckAnim());
	}

	public virtual void Main()
	{
	}
}
