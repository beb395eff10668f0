// Stand-in for the bought Emerald Animal AI asset: an animal's health, and the damage that takes it off.
using UnityEngine;

public class Emerald_Animal_AI : MonoBehaviour
{
    public int currentHealth = 100;

    public void Damage(int damage)
    {
        currentHealth -= damage;
    }
}
