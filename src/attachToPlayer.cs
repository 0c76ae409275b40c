/*
 * Lets this object latch onto a grid checker while Jump is held and let go on the next Jump press.
 * Each press cycles the collider so overlapping checkers fire OnTriggerEnter again. If a Checker
 * is touched while attach is set, the object is parented to the checker's parent and the player's
 * playerMovement is told through movilAttach and Enlarge. The checker's name is kept and parsed as
 * a cardinals value for the later BackToNormal call.
 */
using UnityEngine;

public class attachToPlayer : MonoBehaviour
{
    private Collider col;
    private string otherName;
    private GameObject player;

    public bool attach;
    public bool gotParent;


    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
        attach = false;
        gotParent = false;

        player = GameObject.FindGameObjectWithTag("Player");


    }

    // Update is called once per frame
    void Update()
    {

       
        if (Input.GetButtonDown("Jump") && player.GetComponent<playerMovement>().canMove) {

            // Refreshes collider on push spacebar
            col.enabled = false;
            col.enabled = true;
            attach = true;

            // The release branch clears attach again, so the same press that lets go cannot also
            // latch on.
            if (gotParent) {
                transform.parent = null;
                player.GetComponent<playerMovement>().movilAttach = false;
                gotParent = false;
                attach = false;
                // Enum.Parse throws if the stored checker name is not a cardinals member, so
                // checkers are named after one.
                cardinals n = (cardinals)System.Enum.Parse(typeof(cardinals), otherName);
                player.GetComponent<playerMovement>().BackToNormal(n);
            }
            
         }
        if (Input.GetButtonUp("Jump")) {
            attach = false;
        }
    }

    //trigger is when the collider is set on "Is Trigger" mode
    void OnTriggerEnter(Collider other) {

        // Requires Jump held, no current parent and the player's movilAttach clear, so while one
        // object is latched no other latches.
        if (other.tag == "Checker" && attach == true && gotParent == false && player.GetComponent<playerMovement>().movilAttach == false) {
            gameObject.transform.SetParent(other.transform.parent);
            other.GetComponent<checkAvailability>().free = true;
            gotParent = true;
            player.GetComponent<playerMovement>().movilAttach = true;
            otherName = other.transform.name;
            cardinals n = (cardinals)System.Enum.Parse(typeof(cardinals), otherName);
            player.GetComponent<playerMovement>().Enlarge(n);
        }
    }
}
