/*
 * Each frame, clears a flag once the linked character's hit points reach zero or below, finding
 * the GameManager by object name when none is assigned.
 */
using UnityEngine;

public class NPCDeath : MonoBehaviour {

	public string npcName;
	public GameManager gameManager;
	public CharacterDamage characterDamage;
	bool once = true;

	void Start () {

		//GameManager on level.
		if (gameManager == null)
		{
			gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}

	}
    
	void Update()
	{

		if (characterDamage.hitPoints <= 0 && gameManager != null)
		{
			once = false;
		}

	}
}
