using UnityEngine;

public class cards_game : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        main_cards main_cards = transform.Find("main_cards").GetComponent<main_cards>();
        win_game win_game = transform.Find("win_game").GetComponent<win_game>();
        // The win screen opens when main_cards raises GameWin; both children must exist under this
        // object with those names.
        GameWinHandle ev = () =>
        {
            win_game.Show(false);
        };
        main_cards.GameWin += ev;
	}
	
	// Update is called once per frame
	void Update () {
        
    }
}
