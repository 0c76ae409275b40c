/*
 * A probe that reports through free whether its cell is open: entering a Block or Movil trigger
 * clears it, and a Free trigger or leaving a Block or Movil sets it. Only probes named North,
 * South, East or West stay active; the rest switch off in Start.
 */
using UnityEngine;

public class checkAvailability : MonoBehaviour
{

    public bool free;
    public bool movil;

    private Collider col;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
        free = true;
        movil = false;
        if (transform.name == "North" ||
            transform.name == "South" ||
            transform.name == "East" ||
            transform.name == "West"){
            return;
        }
        else {
            // free was already set true above, so a switched-off probe keeps reporting its cell as
            // open.
            gameObject.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Cycling the collider lets anything still overlapping register as entering again, so a
        // second blocker still inside sets free back to false.
        if (other.tag == "Block") {
            free = true;
            col.enabled = false;
            col.enabled = true;
        }
        else if (other.tag == "Movil") {
            free = true;
            col.enabled = false;
            col.enabled = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Free") {
            free = true;
        }
        else if (other.tag == "Block") {
            free = false;
        }
        else if (other.tag == "Movil") {
            free = false;
        }
    }
}
