/*
 * Reacts to what the hook touches. A Gold object is snapped onto the hook, parented to it, has its
 * movement turned off if it has that component, becomes the player's target, and raises the
 * reel-back speed by its mass. A Tnt object starts its blow animation instead.
 */
using UnityEngine;

public class HookScript : MonoBehaviour {
	PlayerController pc;
	// Use this for initialization
	void Start () {
		pc = GameObject.Find("Player").GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		// isCorrect blocks a second catch while one is held, and isBack blocks catches while an
		// empty hook is returning.
		if(col.tag == "Gold" && !pc.isCorrect && !pc.isBack){
			pc.isCorrect = true;
			col.transform.position = transform.position;
			if(col.gameObject.GetComponent<MouseColtrol>() != null)	col.gameObject.GetComponent<MouseColtrol>().canMove = false;
			col.transform.parent = transform;
			pc.target = col.gameObject;
			// Mass 1 adds 5, mass 2 adds 2 and any other mass adds 1, so a speedBack of 0 becomes
			// 5, 2 or 1.
			if(col.gameObject.GetComponent<GoldSciprt>().mass == 1){
				pc.speedBack += 5f;
			}else if(col.gameObject.GetComponent<GoldSciprt>().mass == 2){
				pc.speedBack += 2f;
			}else { pc.speedBack += 1;}
		}
		if(col.tag == "Tnt" && !pc.isCorrect){
			col.gameObject.GetComponent<Animator>().SetBool("isBlow",true);
			pc.speedBack += 5f;
			pc.isCorrect = true;
		}
	}
}
