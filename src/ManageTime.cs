/*
 * Counts cdTime down each frame, shows it rounded, and sets the static isTimeUp flag that other
 * scripts poll.
 */
using UnityEngine;

public class ManageTime : MonoBehaviour
{
	public float cdTime;
	public UILabel lblTimer;

    public static bool isTimeUp;

    void Start()
    {
        isTimeUp = false;
    }

	void Update ()
    {
	    if (!isTimeUp)
	    {
			if (cdTime > 0)
			{
				cdTime -= Time.deltaTime;
				lblTimer.text = cdTime.ToString("N0");
			}
			else
			{
				isTimeUp = true;
			}
	    }
	}

	public void AddTime()
	{
		// Once isTimeUp is set, Update stops counting, so added time has no effect.
		cdTime += 20;
	}

}
