/*
 * Spawns the assigned prefab on Awake only when no DontDestroy component exists yet, avoiding
 * duplicates on reload.
 */
using UnityEngine;

public class InstantiateCanvasAtStart : MonoBehaviour 
{

    public GameObject canvasAndManagers;

    private void Awake()
    {
        if (!FindObjectOfType<DontDestroy>())
        {
            Instantiate(canvasAndManagers);
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
