using UnityEngine;

public class MyAdmobBannerInter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GoogleMobileAd.LoadInterstitialAd ();
	}

	/// <summary>
	/// Awake runs before Start, so the plugin is initialised before the interstitial is loaded.
	/// </summary>
	void Awake() {
		if (!GoogleMobileAd.IsInited) {
			GoogleMobileAd.Init ();
		}
	}

	
	public string sceneBannerId {
		get {
			return Application.loadedLevelName + "_" + gameObject.name;
		}
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (ManageTime.isTimeUp)
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
	}
}
