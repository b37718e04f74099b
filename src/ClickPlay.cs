using UnityEngine;

public class ClickPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// Build index 1, so the level must stay second in build settings.
		Application.LoadLevel (1);
	}
}
