/*
 * Marks the GameManager's round as lost when a collider tagged "Flesh" enters this object's
 * trigger.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {

    private GameManager gameManager;

	// Use this for initialization
	void Start () {
        if(gameManager==null)
        {
            try
            {
                // Looks up the object named "GameManager"; a failed lookup is swallowed and leaves
                // the field null.
                gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            }catch
            {
                
            }
        }
	}
	

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Flesh")
        {
            gameManager.lose = true;
        }
    }
}
