/*
 * Closes the running application when QuitScene is called.
 */
using UnityEngine;

public class QuitApp : MonoBehaviour
{

    public void QuitScene()
    {
        Application.Quit();
    }

}
