using UnityEngine;

/// <summary>
/// This is an empty MonoBehaviour; it does not rotate anything.
/// </summary>
public class rotateCharacter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
