/*
 * Tracks the death of an Emerald animal marked Kill or DontKill. When its health reaches zero, a
 * DontKill target sets the GameManager's lose flag, while a Kill target counts the kill and sets
 * campignOnce when the sub-level's total is reached.
 */
using UnityEngine;

public class Target : MonoBehaviour {

	private Emerald_Animal_AI emeraldAi;
	private GameManager	gameManager;

	public enum target{
		Kill,
		DontKill

	}
	public target targt;



	private bool once = false ;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		emeraldAi = this.gameObject.GetComponent<Emerald_Animal_AI>();
	}
	
	// Update is called once per frame
	void Update () {

		if(!once){
		if (emeraldAi.currentHealth <= 0 ) {
			if(targt == target.DontKill)
				gameManager.lose =true;
			else{

				// Passing this removes only this script, not the animal, after five seconds.
				Destroy(this,5);
			gameManager.animalKilled ++;
			Debug.Log(gameManager.animalKilled + " " + gameManager.levelData.subLevelData[gameManager.levelData.levelNumber].totalAnimals[gameManager.levelData.subLevelNumber]);
			// With a total of 3, the third kill sets campignOnce.
			if (gameManager.levelData.subLevelData[gameManager.levelData.levelNumber].totalAnimals[gameManager.levelData.subLevelNumber] == gameManager.animalKilled)  {
				gameManager.campignOnce = true;
				}
			// Stops later frames from counting this death again.
			once= true;
			}
		}
		}

	}


}
