/*
 * Swings the hook pivot about the y axis at 50 degrees per second while the hook is idle and time
 * remains. It reverses once the angle passes 75 or -75.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour {
	int speed = 50;
	float angle;
	bool isRight;
	PlayerController pc;
	// Use this for initialization
	void Start () {
		angle = 0;
		pc = GameObject.Find("Player").GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!pc.isHook && !ManageTime.isTimeUp){
			if(angle > 75)
				isRight = true;
			else if(angle < -75)
				isRight = false;
			if(!isRight){
				angle += Time.deltaTime * speed;
			}
			else {
				angle -= Time.deltaTime * speed;
			}
			transform.localEulerAngles = new Vector3(0, angle, 0);
		}
	}
}
