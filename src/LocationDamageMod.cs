using UnityEngine;
// This script allows us to modify the damage received from locations of the enemy AI
// For example this allows for us to deal damage to a heavily armored boss on its face(headshot).
public class LocationDamageMod : MonoBehaviour
{
    // The main object (with the Emerald_Animal_AI.cs) component of the NPC.
    public Emerald_Animal_AI AIComponent;
    // The damage increase if the bodypart (arms/hands/head) gets hit.
    public float damageMultiplier = 1f;
    // The amount of force to push back the enemy with when he's shot on the arm or leg.
    public float damageForce = 2.75f;
    // The amount of slowmotion when NPC dies from an arm or leg.
    public float sloMoTime = 0.9f;
    /// <summary>
    /// The inspector limits the chance to 0 to 1.
    /// </summary>
    [Range(0, 1)]
    public float sloMoKillChance;
    private Transform myTransform;
    private Rigidbody thisRigidBody;
    public AudioClip headShot;
    bool headShotState;
    /// <summary>
    /// The flag is reset on every enable, so a reused body part can play its clip again.
    /// </summary>
    void OnEnable()
    {
        // Get the transform.
        myTransform = transform;
        headShotState = false;
        // Get reference to the rigidBody, if body part has one.
        thisRigidBody = myTransform.GetComponent<Rigidbody>();
        // Clamp the slomo kill chance value between 0 and 1.
        Mathf.Clamp01(sloMoKillChance);
    }
    /// <summary>
    /// The hit is scaled and then truncated: 15 damage at 1.5 deals 22.
    /// </summary>
    public void Damage(int damageReceived)
    {
        Debug.Log("HeadShot");
        // If theres actually a main AI captain.
        if (AIComponent)
        {
            // Damage the AI target health point based on damage modifier.
            AIComponent.Damage((int)(damageReceived * damageMultiplier));
            // The clip plays only on the first hit after which health is zero or below, and only
            // once per enable.
            if (headShot && !headShotState && AIComponent.currentHealth <= 0)
            {
                PlayAudioAtPos.PlayClipAt(headShot, myTransform.position, 0.6f, 0, 1, 1, 500);
                headShotState = true;
            }
        }

        // If theres no AI reference, output error.
        else
            Debug.Log("<color=red>LocationDamage.cs:</color> NPC body part hit without reference to its main AI.cs script component, please set reference in inspector.");
    }
}
