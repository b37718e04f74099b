using UnityEngine;

public class testHover : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// NGUI hover; while the pointer is over this widget, Fire1 does not launch the hook.
	/// </summary>
	void OnHover(bool isover){
		if(isover){
			PlayerController.isHover = true;
		}else{
			PlayerController.isHover = false;
		}
	}
}
