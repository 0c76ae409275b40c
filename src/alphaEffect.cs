/*
 * Drives a full-screen Image overlay and a level caption through alpha fades, both sharing
 * alphaValue on a 0–255 scale. On start, Fade keeps the overlay opaque for timeBlack steps, lowers
 * alpha on each 0.2 s step until overlay and caption are transparent, and then hides the caption.
 * Blacked is started from another component. It raises the overlay's alpha back to opaque and then
 * loads the next scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class alphaEffect : MonoBehaviour
{
    public Image blackEffect;
    public float colorA, colorB, colorC;
    float alphaValue;
    public int indexLevel;
    public int timeBlack;
    public Text levelInfo;



    void Start()
    {
        alphaValue = 255;
        // StartCoroutine runs Fade up to its first yield at once, so the Color32 written there
        // replaces this color within this same Start call.
        blackEffect.color = new Color((byte)colorA, (byte)colorB, (byte)colorC, alphaValue);
        StartCoroutine("Fade");
        indexLevel = SceneManager.GetActiveScene().buildIndex;
    }

    void FixedUpdate()
    {
        
    }
   

    IEnumerator Fade()
    {
        float i = 1;
        while (i < 80f)
        {
            // Steps 1 through timeBlack keep the overlay opaque; e.g. timeBlack 5 holds it for
            // about one second of 0.2 s waits.
            if (i > timeBlack) {
                // Time.deltaTime here is the time of the frame that resumes the coroutine, not the
                // 0.2 s wait: at 60 fps each step drops about 8.3, so 255 reaches 0 in roughly 31
                // steps.
                alphaValue -= Time.deltaTime * 500;
            }
            if (alphaValue < 0) {
                alphaValue = 0;
                StopCoroutine("Fade");
            }
            
            Debug.Log(alphaValue + " es");

            blackEffect.color = new Color32(

                                            (byte)colorA,
                                            (byte)colorB,
                                            (byte)colorC,
                                            (byte)alphaValue
                                            );
            levelInfo.color = new Color32(

                                            255,
                                            255,
                                            255,
                                            (byte)alphaValue
                                           );
            yield return new WaitForSeconds(.2f);

            i += 1;
        }
        levelInfo.enabled = false;
        Debug.Log("stop corutineFade");
        StopCoroutine("Fade");
    }

    public IEnumerator Blacked()
    {
        float i = 1;
        while (i < 80)
        {
            alphaValue += Time.deltaTime * 500;
            Debug.Log(alphaValue + " es");

            // Once the overlay is opaque the next scene loads, or scene 0 after index 5; clamping
            // keeps the byte cast from wrapping past 255.
            if (alphaValue > 255) {
                alphaValue = 255;
                SceneManager.LoadScene(indexLevel > 5 ? 0 : indexLevel + 1);
                Debug.Log("LOAD");
            }

            blackEffect.color = new Color32(0, 0, 0, (byte) alphaValue);
            yield return new WaitForSeconds(.1f);

            i += 1;
        }
        // After 79 steps the scene is loaded regardless of alpha, with the same index rule as
        // inside the loop.
        if (indexLevel > 5) { 
            SceneManager.LoadScene(0);   
        }
        else SceneManager.LoadScene(indexLevel + 1);
        Debug.Log("stop corutineFade");
        StopCoroutine("Blacked");
    }
}
