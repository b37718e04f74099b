/*
 * When its TweenAlpha fade finishes, it refreshes the HUD score label and destroys its own object.
 * Start needs an object tagged "MenuGame" carrying GameMenuMainGame.
 */
using UnityEngine;

public class ManageScoreAdd : MonoBehaviour
{
    private TweenAlpha tween;
    private GameMenuMainGame objMenuGame;

	void Start ()
    {
        tween = gameObject.GetComponent<TweenAlpha>();
        EventDelegate.Add(tween.onFinished, FinishAlphaTween);
        objMenuGame = GameObject.FindWithTag("MenuGame").GetComponent<GameMenuMainGame>();
	}
	
	void Update ()
    {
	    
	}

    private void FinishAlphaTween()
    {
        objMenuGame.UpdateLabelScore();
        GameObject.Destroy(this.gameObject);
    }
}
