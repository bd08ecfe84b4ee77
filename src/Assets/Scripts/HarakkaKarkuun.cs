using UnityEngine;

public class HarakkaKarkuun : MonoBehaviour {

    public bool hara2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D()
    {

        if (gameObject.GetComponent<Animator>() && !hara2) 
        {

            gameObject.GetComponent<Animator>().SetTrigger ("GO");
            Destroy(gameObject, 7f);
            hara2 = true;
        }

    }
}
