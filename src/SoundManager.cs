using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour {
    public static SoundManager sounds;
    public AudioClip ButtonClick;
    public AudioClip LevelUP;
    public AudioClip Coins;
    public AudioClip CokeBGM;
    public AudioClip MainBGM;
    AudioSource myAudio;

    //Awake for only one sound manager
    private void Awake()
    {
        // Only the first instance becomes sounds. Later instances stay but are not reached through
        // it.
        if(sounds == null)
        {
            sounds = this;
        }
    }

    //Play different bgm according to the scene 
    void Start()
    {
        // Every play method uses myAudio, which is only assigned here.
        myAudio = gameObject.GetComponent<AudioSource>();
        Scene scene = SceneManager.GetActiveScene();
        string sceneName = scene.name;

        // Music is chosen by scene name, and other scenes play none. PlayOneShot plays once
        // without looping.
        if(sceneName == "GameScene")
        {
            PlaySoundCokeBGM();
        }
        else if(sceneName == "MainScene")
        {
            PlaySoundMainBGM();
        }
    }

    //play the sound when button clicked.
    public void PlaySoundButtonClick()
    {
        // A volume scale of 4 makes this louder than the other sounds.
        myAudio.PlayOneShot(ButtonClick, 4f); //the biggest sound in the sounds (4)
    }

    //play the sound when leveled up
    public void PlaySoundLevelUP()
    {
        myAudio.PlayOneShot(LevelUP);
    }

    //play the sound when click the coke
    // and click on the overclock
    public void PlaySoundCoins()
    {
        myAudio.PlayOneShot(Coins, 0.5f);
    }

    //play sound background
    public void PlaySoundCokeBGM()
    {
        myAudio.PlayOneShot(CokeBGM, 0.8f);
    }

    //play sound background 
    public void PlaySoundMainBGM()
    {
        myAudio.PlayOneShot(MainBGM);
    }
}
