using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// A trigger volume that reloads the scene it belongs to when the Player enters it.
/// </summary>
public class resetLevel : MonoBehaviour
{
    public int indexLevel;
    // Start is called before the first frame update
    void Start()
    {
        // indexLevel is public, but any value set in the Inspector is overwritten here with the
        // active scene's build index.
        indexLevel = SceneManager.GetActiveScene().buildIndex;
    }
    private void OnTriggerEnter(Collider other)
    {
        // This needs a trigger collider on this object, and the entering object must be tagged
        // exactly "Player".
        if (other.tag == "Player") SceneManager.LoadScene(indexLevel);
    }
}
