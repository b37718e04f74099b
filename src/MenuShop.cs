/*
 * Shows the saved score and hides one randomly chosen item at start.
 */
using UnityEngine;

public class MenuShop : MonoBehaviour
{
    public UILabel lblPlayerScore;
    private int playerScore;
    public GameObject[] Items;

    void Start()
    {
        UpdateLabelPlayerScore();
        // The integer overload excludes its maximum, so i runs from 0 to Length - 1.
        int i = Random.Range(0, Items.Length);
        Items[i].SetActive(false);

    }

    void Update()
    {

    }

    public void UpdateLabelPlayerScore()
    {
        playerScore = PlayerPrefs.GetInt("PlayerScore", 0);
        lblPlayerScore.text = playerScore.ToString();
    }
    
}
