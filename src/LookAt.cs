using UnityEngine;

// This script allows us to always look at the object attached.
public class LookAt : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector. Update turns this object's forward axis toward it every frame.
    /// </summary>
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Always look at the specified target this object's transform.
        transform.LookAt(target);
    }
}
