// Stand-ins for the bought first-person shooter kit: the player and weapon components the scripts
// hold, the NPC's hit points, and the screen fade and positional sound, which only print.
using UnityEngine;

public class FPSPlayer : MonoBehaviour { }

public class WeaponBehavior : MonoBehaviour { }

public class CharacterDamage : MonoBehaviour
{
    public float hitPoints = 100;
}

public class LevelLoadFade : MonoBehaviour
{
    public void FadeAndLoadLevel(Color fadeColor, float fadeLength, bool fadeIn)
    {
        Debug.Log("Fade to " + fadeColor + " over " + fadeLength + " s");
    }
}

public static class PlayAudioAtPos
{
    public static void PlayClipAt(AudioClip clip, Vector3 pos, float volume, float blend, float pitch, float minDistance, float maxDistance)
    {
        Debug.Log("Sound " + clip.name + " at " + pos);
    }
}
