/*
 * Keeps the first instance alive across scene loads and destroys the game object of any later
 * copy, leaving one survivor.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour 
{

    private static DontDestroy instance;
    public static DontDestroy Instance
    {
        get { return instance; }
    }

	private void Awake () 
    {
        if (Instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Debug.Log("CanvasDestroyed!");
            Destroy(gameObject);
        }
	}

}
