using UnityEngine;

// PicStorage sailyy scenesta toiseen; nimi on pelaajan nimimerkki.
public class DontDestroy : MonoBehaviour
{
    public string nimi;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
