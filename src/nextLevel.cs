/*
 * Level-exit trigger: when a collider tagged Player enters, it plays portalSound at half volume
 * and starts the overlay's Blacked fade, which loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class nextLevel : MonoBehaviour
{
    public int indexLevel;
    public GameObject blackBG;

    AudioSource source;
    public AudioClip portalSound;

    void Start()
    {
        indexLevel = SceneManager.GetActiveScene().buildIndex;
        source = GetComponent<AudioSource>();

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            source.PlayOneShot(portalSound, .5f);
            // The coroutine is started on this component, so it runs only while this object stays
            // active.
            StartCoroutine(blackBG.GetComponent<alphaEffect>().Blacked());
        }
        else {
            Debug.Log("NO PLAYER");
        }
        
    }
}
