using UnityEngine;

public class ClickBuyItem : MonoBehaviour {

	public enum btType
	{
		btBuyBomb,
		btBuyStreng,
		btBuyTime
	};
	public btType myBtType;
	private UILabel lblItemPrice;
	private int itemPrice;
	private MenuShop objMenuShop;

	// Use this for initialization
	void Start () {
		// The int overload excludes the upper bound, so prices run from 100 to 299.
		itemPrice = Random.Range (100, 300);
		lblItemPrice = gameObject.GetComponentInChildren<UILabel> ();
		lblItemPrice.text = itemPrice.ToString ();
		// An object tagged MenuShop with a MenuShop component must exist when this starts.
		objMenuShop = GameObject.FindGameObjectWithTag ("MenuShop").GetComponent<MenuShop> ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// A count that was never saved reads as 1, so the first purchase stores 2.
	/// </summary>
	void OnClick()
	{
		if (PlayerPrefs.GetInt ("PlayerScore", 0) < itemPrice)
			return;

		// Giảm số lượng score
		PlayerPrefs.SetInt ("PlayerScore", PlayerPrefs.GetInt ("PlayerScore", 0) - itemPrice);

		// Vô hiệu hóa vật phẩm
		transform.parent.gameObject.SetActive (false);

		// Tại lại giao diện menu shop
		objMenuShop.UpdateLabelPlayerScore ();

		// Thêm item
		if(myBtType == btType.btBuyBomb)
		PlayerPrefs.SetInt ("BombCount", PlayerPrefs.GetInt ("BombCount", 1)+1);
		if(myBtType == btType.btBuyStreng)
		PlayerPrefs.SetInt ("StrengCount", PlayerPrefs.GetInt ("StrengCount", 1)+1);
		if(myBtType == btType.btBuyTime)
		PlayerPrefs.SetInt ("TimeCount", PlayerPrefs.GetInt ("TimeCount", 1)+1);
	}
}
