/*
 * UI hooks that load a scene by name and show or hide the object held in credits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public GameObject credits;



    public void ChangeToScene (string str)
    {
        SceneManager.LoadScene(str);
    }

    public void ActivateCredit()
    {
        credits.SetActive(true);
    }

    public void DectivateCredit()
    {
        credits.SetActive(false);
    }
}
