/*
 * Mutes or unmutes two groups of audio sources, effects in s1 and music in m1, from flags kept in
 * PlayerPrefs, and plays fixed clips from c1 on them. The ON and OFF handlers store a flag and
 * toggle an overlay button, then the OnOff methods read the flag back and apply it, which Start
 * also does to restore stored settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
    public static SoundManager Instance
    {
        get { return instance; }
    }

    public AudioSource[] s1, m1;
    public AudioClip[] c1;

	public GameObject soundOffButton, musciOffButton;
    public int musicState = 1;
	public int soundState = 1;

    public void SoundON()
    {
        // Stores 0, which SoundOnOff treats as muted, and leaves soundOffButton shown.
        PlayerPrefs.SetInt("sound", 0);
		soundOffButton.SetActive(true);
        SoundOnOff();
    }

    public void SoundOFF()
    {
        PlayerPrefs.SetInt("sound", 1);
		soundOffButton.SetActive(false);
        SoundOnOff();
    }

    public void SoundOnOff()
    {
        // A stored 1, or no stored value, unmutes every effects source and hides soundOffButton;
        // any other value mutes them all.
        soundState = PlayerPrefs.GetInt("sound", 1);
        if (soundState == 1)
        {
            for (int i = 0; i < s1.Length; i++)
            {

                Instance.s1[i].mute = false;
            }
			soundOffButton.SetActive(false);
            Debug.Log("Sound Off");
        }
        else
        {
            for (int i = 0; i < s1.Length; i++)
            {
                Instance.s1[i].mute = true;
            }
            Debug.Log("Sound On");
        }
    }

    public void MusicON()
    {
        PlayerPrefs.SetInt("music", 0);
		musciOffButton.SetActive(true);
        MusicOnOff();
    }

    public void MusicOFF()
    {
        PlayerPrefs.SetInt("music", 1);
		musciOffButton.SetActive(false);
        MusicOnOff();
    }

    public void MusicOnOff()
    {
        // Same rule as the effects flag, using the music key, sources and button.
        musicState = PlayerPrefs.GetInt("music", 1);
        if (musicState == 1)
        {
            for (int i = 0; i < m1.Length; i++)
            {
                Debug.Log(m1[i].name);
                Instance.m1[i].mute = false;
            }
			musciOffButton.SetActive(false);
            Debug.Log("Music Off");
        }
        else
        {
            for (int i = 0; i < m1.Length; i++)
            {
                Debug.Log(m1[i].name);
                Instance.m1[i].mute = true;
            }
            Debug.Log("Music On");
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Debug.Log("MyName: " + gameObject.name);
        SoundOnOff();
        MusicOnOff();
    }

    void Update()
    {

    }

    public void PlayMenuMusic() 
    {
        // m1[0] carries menu clip c1[4] and m1[1] game clip c1[5]; the other source is stopped and
        // this one restarts only when silent, so repeated calls do not restart the track.
        m1[1].Stop();
        if(!m1[0].isPlaying) 
        {
            m1[0].clip = c1[4]; 
            m1[0].Play();
        }   
    }

    public void PlayGameMusic() 
    {
        m1[0].Stop();
        
        if(!m1[1].isPlaying) 
        { 
            m1[1].clip = c1[5]; 
            m1[1].Play();
        }   
    }
   
    public void GiftCollected() 
    {
        // Both effects share s1[0], so a new one cuts off any effect still playing.
        s1[0].clip = c1[0]; 
        s1[0].Play();
    }
    
    public void SantaCollision() 
    {
        s1[0].clip = c1[1]; 
        s1[0].Play();
    }    
}
