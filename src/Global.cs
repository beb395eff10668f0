using UnityEngine;

public class Global {

    //Stores the name of the scene to be loaded
    public string loadName;

    static Global instance;
    /// <summary>
    /// Created on first request; later calls return the same instance.
    /// </summary>
    public static Global GetInstance()
    {
        if(instance == null)
        {
            instance = new Global();
        }
        return instance;
    }

    public string GetSceneName()
    {
        return loadName;
    }
}
