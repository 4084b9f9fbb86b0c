using UnityEngine;

/// <summary>
/// Holds the main state that GUIManager turns into the matching panel. The game opens on the menu.
/// </summary>
public class GameManager : MonoBehaviour 
{
    private static GameManager instance;
    public static GameManager Instance
    {
        get { return instance; }
    }

    public enum MainStates { MENU, GAME, PAUSE, GAMEOVER, LEVELS, LEVELCOMPLETE, HOWTOPLAY, QUIT }

    public MainStates mainstate = MainStates.MENU;

    private void Awake()
    {
        instance = this;
    }
}
