/*
 * Walks the object along x each frame while canMove is true and time is not up. At x = ±7.2 it
 * reverses direction and mirrors its facing through the x scale.
 */
using UnityEngine;

public class MouseColtrol : MonoBehaviour 
{
	public bool isLeft;
	public bool canMove;
	public float dir;
	public float speed;  

	void Start () 
	{
	    dir= 1f;	
        canMove = true;
	}
	
	void Update () 
	{
        if (canMove && !ManageTime.isTimeUp)
        {
            MouseMove();
        }
	}

	private void MouseMove()
	{
        if(isLeft)
        {
            // The offset is applied every frame without Time.deltaTime, so speed is in units per
            // frame.
            transform.Translate(new Vector3(speed, 0, 0));
        }

        if(!isLeft)
        {
            transform.Translate(new Vector3(-speed, 0, 0));
        }

		if  (transform.position.x < -7.2f)
		{
			// Negating the x scale flips the sprite; the right edge uses Abs so facing always
			// returns to positive scale.
			transform.localScale = new Vector3(-transform.localScale.x , transform.localScale.y ,transform.localScale.z);
			isLeft = false;
			
		}
		
		if (transform.position.x > 7.2f)
		{
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y,transform.localScale.z);
			isLeft = true;
		}  
	}
}
