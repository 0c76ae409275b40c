/*
 * Patrols one grid cell at a time along one axis, turning back when the next cell is blocked.
 * FixedUpdate first advances any step in progress. Once canMove is set again, it asks Check
 * whether the next cell in the current heading is free. Check reads checkAvailability probes
 * around the enemy, turns the Avatar to face the step or speeds up the animator, and flips reverse
 * when the way is blocked. horizontalMove picks the axis and reverse the direction on it.
 */
using UnityEngine;

public class enemy1Move : MonoBehaviour
{
    
    /// <summary>
    /// This class always sets canMove and moving as an opposite pair: a new step clears canMove and
    /// the tick that ends a step sets it again.
    /// </summary>
    public bool canMove;
    public bool moving;
    /// <summary>
    /// false means West or North and true means East or South, depending on horizontalMove; toggled
    /// by reverseWalk.
    /// </summary>
    public bool reverse;
    /// <summary>
    /// When set, Check changes the animator speed instead of turning the Avatar, and steps do not
    /// start the walk animation.
    /// </summary>
    public bool movilAttach;
    /// <summary>
    /// Chooses the patrol axis: true for West/East along x, false for North/South along z.
    /// </summary>
    public bool horizontalMove;

    /// <summary>
    /// Progress of the current step from 0 to 1; it grows by twice the tick time, so a step lasts
    /// about half a second.
    /// </summary>
    private float movingTime;


    public static float movementSpeed = 3f;

    /// <summary>
    /// Side whose diagonal probe must also be free; Start sets None and this class never changes
    /// it, so on its own only the main probe of each heading decides.
    /// </summary>
    public cardinals directionAttach;

    public Material free;
    public Material blocked;

    /// <summary>
    /// Probes whose checkAvailability.free flag Check reads; the four diagonal ones are read only
    /// when directionAttach names a side.
    /// </summary>
    public GameObject northCheck;
    public GameObject southCheck;
    public GameObject eastCheck;
    public GameObject westCheck;
    public GameObject NECheck;
    public GameObject NWCheck;
    public GameObject SECheck;
    public GameObject SWCheck;

    /// <summary>
    /// finalPosition is the world cell a step ends on; directionVector is the unit heading passed
    /// to Translate.
    /// </summary>
    private Vector3 initialPosition;
    private Vector3 finalPosition;
    private Vector3 directionVector;
    private Vector3 speed;
    public CharacterController characterController;

    /// <summary>
    /// Receives the moving bool when a step starts, and speed changes while movilAttach is set.
    /// </summary>
    public Animator charAnimator;
    /// <summary>
    /// Model turned to face each step; this class translates the enemy's own transform but never
    /// rotates it.
    /// </summary>
    public GameObject Avatar;

    AudioSource source;



    // Start is called before the first frame update
    void Start()
    {
        // Starting idle with canMove set lets the first FixedUpdate begin a step at once.
        movingTime = 0;
        
        canMove = true;
        moving = false;
        reverse = false;
        movilAttach = false;
        directionAttach = cardinals.None;
        source = GetComponent<AudioSource>();
           characterController = GetComponent<CharacterController>();
    }

    void FixedUpdate()
    {
      

        if (!moving)
        {
            // While attached and idle the animator slows to 0.3; Check raises it to 3 when a step
            // is allowed.
            if (movilAttach) {
                charAnimator.speed = 0.3f;
            }

            if (!movilAttach && horizontalMove == false && horizontalMove == true)
            {
                charAnimator.SetBool("moving", false);
            }
        }

        if (moving)
        {
            // In FixedUpdate Time.deltaTime is the fixed step: with 0.02 s each tick moves 0.04
            // units and adds 0.04, so movingTime reaches 1 after about 25 ticks.
            if (movingTime < 1f)
            {
                // Translate uses the object's local axes while finalPosition is in world axes; the
                // snap below makes the world target win and removes any over- or undershoot of the
                // per-tick moves.
                transform.Translate(directionVector * Time.deltaTime * 2);
                movingTime += Time.deltaTime * 2;
            }
            else
            {
                // canMove is set before the heading checks below, so the next step can begin in
                // this same tick with no idle frame.
                transform.position = finalPosition;
                moving = false;
                canMove = true;
            }
        }


        

        // The four blocks run in order and each needs canMove, which a started step clears, so at
        // most one step starts per tick. Because && stops early, Check and its turning and reverse
        // flipping run only when the axis, direction and canMove all match.
        if (horizontalMove && !reverse && canMove && Check(cardinals.West))
        {
            initialPosition = transform.position;
            // Each step is exactly one unit on x here, and on z in the North and South blocks.
            finalPosition = initialPosition + new Vector3(-1, 0, 0);
            directionVector = Vector3.left;

            movingTime = 0;

            canMove = false;
            moving = true;

            // The walk animation starts only when not attached.
            if (!movilAttach) {
                charAnimator.SetBool("moving", true);
            }
        }
        // If the West check just failed, reverse is now true and this East check runs in the same
        // tick; if East is blocked too, reverse flips back and West is tried on the next tick.
        if (horizontalMove && reverse && canMove && Check(cardinals.East))
        {
            initialPosition = transform.position;
            finalPosition = initialPosition + new Vector3(1, 0, 0);
            directionVector = Vector3.right;

            movingTime = 0;

            canMove = false;
            moving = true;

            if (!movilAttach)
            {
                charAnimator.SetBool("moving", true);
            }
            
        }
        // With horizontalMove false the same pattern runs on z: North first, then South after a
        // flip.
        if (!horizontalMove && !reverse && canMove && Check(cardinals.North))
        {
            initialPosition = transform.position;
            finalPosition = initialPosition + new Vector3(0, 0, 1);
            directionVector = Vector3.forward;

            movingTime = 0;

            canMove = false;
            moving = true;
    
            if (!movilAttach)
            {
                charAnimator.SetBool("moving", true);
            }
            
        }
        if (!horizontalMove && reverse && canMove && Check(cardinals.South))
        {
            initialPosition = transform.position;
            finalPosition = initialPosition + new Vector3(0,0,-1);
            directionVector = Vector3.back;

            movingTime = 0;

            canMove = false;
            moving = true;

            if (!movilAttach)
            {
                charAnimator.SetBool("moving", true);
            }
            
        }
        characterController.Move(speed * Time.deltaTime);
    }

    /// <summary>
    /// Returns whether the neighbouring cell in the given heading is free. On success it resets the
    /// Avatar and turns it about world up to 0° for North, 90° East, 180° South or 270° West, or,
    /// with movilAttach set, sets the animator speed to 3 instead. Any blocked probe, or any other
    /// heading, calls reverseWalk and returns false.
    /// </summary>
    public bool Check(cardinals cardinal) {
        switch (cardinal) {
            case cardinals.North:

                if (northCheck.GetComponent<checkAvailability>().free == true)
                {
                    // Heading North with directionAttach East also needs NECheck free, and with
                    // West needs NWCheck; any other directionAttach skips the extra probe.
                    if (directionAttach == (cardinals.East))
                    {
                        if (NECheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach) {
                                Avatar.transform.rotation = Quaternion.identity;
                            }
                            else{
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    if (directionAttach == (cardinals.West))
                    {
                        if (NWCheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                Avatar.transform.rotation = Quaternion.identity;
                            }
                            else{
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    
                    if (!movilAttach)
                    {
                        Avatar.transform.rotation = Quaternion.identity;
                    }
                    else {
                        charAnimator.speed = 3f;
                    }

                    return true;
                }
                else
                {
                    reverseWalk();
                    return false;
                }
            case cardinals.South:
                
                if (southCheck.GetComponent<checkAvailability>().free == true)
                {
                    // South pairs East with SECheck and West with SWCheck.
                    if (directionAttach == (cardinals.East))
                    {
                        if (SECheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                // Resetting to identity first makes the 180° turn absolute;
                                // rotating alone would add to the Avatar's previous facing.
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate((Vector3.up * 180), Space.World);
                            }
                            else {
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    if (directionAttach == (cardinals.West))
                    {
                        if (SWCheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate((Vector3.up * 180), Space.World);
                            }
                            else {
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    if (!movilAttach)
                    {
                        Avatar.transform.rotation = Quaternion.identity;
                        Avatar.transform.Rotate((Vector3.up * 180), Space.World);
                    }
                    else {
                        charAnimator.speed = 3f;
                    }
                    return true;
                }
                else
                {
                    reverseWalk();
                    return false;
                }
            case cardinals.East:
                if (eastCheck.GetComponent<checkAvailability>().free == true)
                {

                    // For East and West the side probes depend on directionAttach North or South
                    // instead: NE or SE here, NW or SW for West.
                    if (directionAttach == cardinals.North)
                    {
                        if (NECheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate((Vector3.up * 90), Space.World);
                            }
                            else {
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    else if (directionAttach == cardinals.South)
                    {
                        if (SECheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate((Vector3.up * 90), Space.World);
                            }
                            else {
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    if (!movilAttach)
                    {
                        Avatar.transform.rotation = Quaternion.identity;
                        Avatar.transform.Rotate((Vector3.up * 90), Space.World);
                    }
                    else {
                        charAnimator.speed = 3f;
                    }

                    return true;
                }
                else {
                    reverseWalk();
                    return false;
                }
            case cardinals.West:
                if (westCheck.GetComponent<checkAvailability>().free == true)
                {

                    if (directionAttach == cardinals.North)
                    {
                        if (NWCheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate((Vector3.up * 270), Space.World);
                            }
                            else {
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    else if (directionAttach == cardinals.South)
                    {
                        if (SWCheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate((Vector3.up * 270), Space.World);
                            }
                            else {
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            reverseWalk();
                            return false;
                        }
                    }
                    if (!movilAttach)
                    {
                        Avatar.transform.rotation = Quaternion.identity;
                        Avatar.transform.Rotate((Vector3.up * 270), Space.World);
                    }
                    else {
                        charAnimator.speed = 3f;
                    }
                    return true;
                }
                else
                {
                    reverseWalk();
                    return false;
                }
            // cardinals.None or any other value counts as blocked and still flips reverse.
            default:
                reverseWalk();
                return false;
        }
    }

    /// <summary>
    /// Called on every refusal; toggling means two refusals in a row leave reverse as it was.
    /// </summary>
    public void reverseWalk() {
        reverse = !reverse;
    }
}
