/*
 * Explodes one TNT object. ActiveDestroy plays the bomb sound, destroys each Gold object within
 * distance, sets isBlow on each Tnt object within distance, and then destroys itself.
 */
using UnityEngine;

public class TntColtrol : MonoBehaviour {
	public bool canDestroy;
	public GameObject[] objDestroyWith;
	public float distance;
	private GameObject objSound;
	// Use this for initialization

	void Start(){
		canDestroy = false;
		objSound = GameObject.FindGameObjectWithTag("SoundPlayer");
	}
	void Update () {
	
	}

	public void RemoveFromDestroyList(GameObject obj){

	}

	public void ActiveDestroy(){
		objDestroyWith = GameObject.FindGameObjectsWithTag("Gold");
		GameObject[] tntObj = GameObject.FindGameObjectsWithTag("Tnt");
		objSound.GetComponent<ManageSound>().PlaySoundOnBomb();
		for(int i=0;i<objDestroyWith.Length; i++){
			// Vector2.Distance drops z, so range is measured in the x-y plane.
			if(Vector2.Distance(this.gameObject.transform.position, objDestroyWith[i].transform.position)<distance){
				Destroy(objDestroyWith[i]);
			}
		}
		// This list includes this object itself at distance 0.
		for(int i=0;i<tntObj.Length;i++){
			if(Vector2.Distance(this.gameObject.transform.position, tntObj[i].transform.position)<distance){
				tntObj[i].GetComponent<Animator>().SetBool("isBlow",true);
			}
		}
		Destroy(this.gameObject);
	}
}
