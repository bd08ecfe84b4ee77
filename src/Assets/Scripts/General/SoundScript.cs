using UnityEngine;

public class SoundScript : MonoBehaviour {

    public bool Musicon = true;
    private float DefaultVolume;
    private float volumetaltio;

    public AudioSource gamemusic;

    public static SoundScript instance;

    public GameObject[] startsounds;
    public GameObject[] endsounds;

    //Säilyttää musiikin saumattomana, kun scene vaihtuu.
    void Awake()
    {
        if (instance != null && instance != this)
        {
            //Jos clip on eri siirtymisen jälkeen, lopetetaan vanha soitin ja aloitetaan uusi.
            if (instance.gamemusic.clip != gamemusic.clip)
            {
                instance.MusicOff();
                MusicOn();
                Destroy(instance.gameObject);
                instance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else//Muuten jatketaan vanhalla soittimella ja tuhotaan uusi.
            {
                if (!instance.gamemusic.isPlaying)
                {
                    instance.MusicOn();
                }
                else
                    instance.MusicFadeBack();
                Destroy(this.gameObject);
            }
           
        }
        else
        {
            instance = this;
            
        }

        DefaultVolume = gamemusic.volume;

        DontDestroyOnLoad(this.gameObject);
    }

    public void MusicOn () {
        if (Musicon)
        {
            gamemusic.Play();
        }

        }

    public void MusicOff()
    {
        
         gamemusic.Stop();
    }

    public void MusicFade()
    {
        //Musiikin hillitseminen, jotta valikot kuuluvat selkeämmin.
        gamemusic.volume = gamemusic.volume / 4;

    }

    public void MusicFadeBack()
    {
        gamemusic.volume = DefaultVolume;
    }

    public void MusicZeroVolume()
    {
        //Musiikin hillitseminen, jotta valikot kuuluvat selkeämmin.
        gamemusic.volume = 0;

    }

}
