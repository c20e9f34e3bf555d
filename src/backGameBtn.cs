/*
 * On a mouse press over this object, calls DoBack on the main_cards component fetched on start.
 */
using UnityEngine;

public class backGameBtn : MonoBehaviour {
    public GameObject main_cards;
    main_cards mb_main_cards;
	// Use this for initialization
	void Start () {
        mb_main_cards = main_cards.GetComponent<main_cards>();
    }
    void OnMouseDown()
    {
        mb_main_cards.DoBack();
    }
}
