/*
 * Runs the hook cycle each frame while time remains. Fire1 launches the hook away from the player,
 * and it flies out until HookScript reports a catch or it is 10 units away. It then comes back at
 * speedGo when empty, or at speedBack when loaded. Reaching the player scores the target, or gives
 * a random item for a box. The static isStrong and isHover flags are shared with other scripts.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public GameObject hook;
	public float speedBack = 5;

	public bool isHook;
	public bool isCorrect;
	bool isChange;
	int hookPhase = 0;
	float distance;
	Vector3 dir;
	public GameObject target;
	public GameObject obj;
	public GameObject playerAddScore;
	float cdTimeStrong;
	public bool isBack ;
	public GameMenuMainGame objMenu;
	public static bool isStrong;
	public static bool isHover;
	public ManageSound objSound;
	public float speedGo;
	int score;
	// Use this for initialization
	void Start () {
		dir = hook.transform.position - transform.position;
		hookPhase = 0;
		isStrong = false;
		cdTimeStrong = 0;
		isBack = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!ManageTime.isTimeUp){
			if(isStrong)
				WhenStrong();
			MyControlPlayer();
		}
	}

	void WhenStrong(){
		// For the first 5 seconds, speedBack is pinned at 5 every frame, overriding any mass
		// bonus. After that it drops to 0 unless a catch is still being reeled in.
		cdTimeStrong += Time.deltaTime;
		// Strong lasts 5 seconds and pins speedBack at 5 every frame, overriding mass-based
		// additions; afterwards speedBack drops to 0 unless a catch is still being reeled in.
		if(cdTimeStrong < 5 && isStrong){
			speedBack = 5;
		}else{
			isStrong = false;
			cdTimeStrong = 0;
			if(!isCorrect) speedBack = 0;
		}
	}
	
	void MyControlPlayer(){
		if(!isHook){
			// testHover sets isHover on hover events, so a click while something is hovered does
			// not launch the hook.
			if(Input.GetButtonDown("Fire1") && !isHover){
				objSound.PlaySoundOnHook();
				isHook = true;
				isBack = false;
				// The direction comes from the hook's current swung offset and is normalized, so
				// speedGo is in units per second along it.
				dir = hook.transform.position - transform.position;
				dir = dir.normalized;
				hookPhase = 1;
			}
		}else{
			distance = Vector3.Distance(transform.position, hook.transform.position);
			if(!isCorrect){
				// The hookPhase check stops the direction from flipping again each frame while the
				// hook is still beyond 10 units.
				if(distance > 10f && hookPhase != 2) {
					objSound.StopSound();
					hookPhase = 2;
					dir = -dir;
					isBack = true;
				}
			}else{
				// After a catch the direction flips only once, wherever the hook is at that
				// moment.
				if(hookPhase != 2){
					dir = -dir;
					hookPhase = 2;
				}
			}

			if(hookPhase == 1){
				hook.transform.position += dir * Time.deltaTime * speedGo;
			}else if(hookPhase ==2 && !isCorrect){
				hook.transform.position += dir * Time.deltaTime * speedGo;
			}else if(hookPhase == 2 && isCorrect){
				objSound.StopSound();
				// The bomb destroys the hook's second child, which is where the caught object sits
				// after the hook's own first child.
				if(Input.GetButtonDown("Fire1") && hook.transform.childCount > 1
 				   && PlayerPrefs.GetInt("BombCount", 1) > 0){
					objSound.PlaySoundOnBomb();
					Destroy(hook.gameObject.transform.GetChild(1).gameObject);
					hookPhase = 2;
					// Clearing isCorrect sends the rest of the return through the empty-hook
					// branch at speedGo.
					isCorrect = false;
					PlayerPrefs.SetInt("BombCount", PlayerPrefs.GetInt("BombCount", 1) - 1);
					objMenu.UpdateLblItemCount();
				}
				else{
					hook.transform.position += dir *Time.deltaTime * speedBack;
				}
			}

			// Arrival counts only within 1 unit while moving with positive y, which the return leg
			// has.
			if(distance < 1 && dir.y > 0){
				objSound.StopSound();
				hookPhase = 0;
				isHook = false;
				isCorrect = false;
				
				if(target != null) { 
					if(target.name == "BoxUnknow"){
						// The integer Random.Range excludes its maximum, so random is 1, 2 or 3
						// with equal odds.
						int random = Random.Range(1, 4);
						if(random == 1){
							PlayerPrefs.SetInt("BombCount", PlayerPrefs.GetInt("BombCount", 1) + 1);
							GameObject obj = Instantiate(playerAddScore) as GameObject;
							obj.GetComponent<UILabel>().text = "+1 Bomb ";
							objMenu.UpdateLblItemCount();
						}
						if(random == 2){
							PlayerPrefs.SetInt("StrengCount", PlayerPrefs.GetInt("StrengCount", 1) + 1);
							GameObject obj = Instantiate(playerAddScore) as GameObject;
							obj.GetComponent<UILabel>().text = "+1 Streng";
							objMenu.UpdateLblItemCount();
						}
						if(random == 3){
							PlayerPrefs.SetInt("TimeCount",PlayerPrefs.GetInt("TimeCount", 1) + 1);
							GameObject obj = Instantiate(playerAddScore) as GameObject;
							obj.GetComponent<UILabel>().text = "+1 Clock";
							objMenu.UpdateLblItemCount();
						}
						Destroy(target);
					}else{
						GameObject obj = Instantiate(playerAddScore) as GameObject;
						obj.GetComponent<UILabel>().text = "+ " + target.GetComponent<GoldSciprt>().score.ToString();
						score = target.GetComponent<GoldSciprt>().score;
						GameMenuMainGame.playerScore += score;
						
						Destroy(target);
						// Outside strong mode, speedBack resets so that the next mass bonus starts
						// from 0.
						if(!isStrong) speedBack = 0;
					}
				}
			}
		}
	}
}
