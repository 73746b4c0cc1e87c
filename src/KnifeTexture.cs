/*
 * Shows the sprite of the saved selected knife, defaulting to index 0.
 */
using UnityEngine;

public class KnifeTexture : MonoBehaviour {
    public Sprite[] knifes;

	// Use this for initialization
	void Start () {
        GetComponent<SpriteRenderer>().sprite = knifes[PlayerPrefs.GetInt("knife", 0)];
	}
}
