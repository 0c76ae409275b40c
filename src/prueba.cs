using UnityEngine;

/// <summary>
/// This is an empty MonoBehaviour with no fields and no behaviour.
/// </summary>
public class prueba : MonoBehaviour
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
