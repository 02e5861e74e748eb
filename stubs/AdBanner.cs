// Stand-in for the ad banner (ad services are not rebuilt): Show and Hide set whether it is visible.
using System;
using UnityEngine;

public class AdBanner : MonoBehaviour {
	public bool visible;

	public virtual void Show (){ Set(true); }
	public virtual void Hide (){ Set(false); }
	void Set (bool value){
		if(visible != value) Console.WriteLine(value ? "ad banner shown" : "ad banner hidden");
		visible = value;
	}
}
