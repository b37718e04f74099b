/*
 * Unity component holding per-object mass and score integers, which public fields expose for
 * editing in the Inspector.
 */
using UnityEngine;

public class GoldSciprt : MonoBehaviour {

	public int mass=1;
	public int score=100;

	void Start () 
	{	
	}
	
	void Update () 
	{
	}
}
