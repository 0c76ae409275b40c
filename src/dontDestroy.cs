using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads.
/// </summary>
public class dontDestroy : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
