using UnityEngine;

[System.Serializable]
public class MoveBackPanel : MonoBehaviour {
	public GameObject BackTo;

	/// <summary>
	/// Sent by BackButton: closes this panel and opens the menu it goes back to.
	/// </summary>
	public virtual void MoveBack (){
	BackTo.SetActive(true);
	gameObject.SetActive(false);
}
}
