/*
 * Picks a day or night background once at scene start and assigns it to the game background's
 * sprite renderer.
 */
using UnityEngine;

public class BackgroundSceneHandler : MonoBehaviour {
    [SerializeField] private GameObject gameBG;
    [SerializeField] private Sprite dayBGSprite;
    [SerializeField] private Sprite nightBGSprite;


	// Use this for initialization
	void Start () {
        // The integer form of Random.Range excludes the upper bound, so the result is 0 or 1.
        int randomBG = Random.Range(0, 2);

        if (randomBG == 0)
        {
            gameBG.GetComponent<SpriteRenderer>().sprite = dayBGSprite;
        }
        else if (randomBG == 1)
        {
            gameBG.GetComponent<SpriteRenderer>().sprite = nightBGSprite;
        }
    }
	
	// Update is called once per frame
	void Update () {

    }
}
