/*
 * An enemy that stands on its cell, turns 90° every two or three seconds and casts a ray along its
 * facing on every physics tick. When the ray's first hit is tagged Player, it turns around and
 * sets the move flag for the heading it now faces. It then steps one cell at a time that way, with
 * the same timed step as enemy1Move, until Check finds the next cell blocked. A refusal clears all
 * four flags and the walk animation, so it stays put and resumes turning.
 */
using UnityEngine;

public class enemy2Move : MonoBehaviour
{
    public bool canMove;
    public bool moving;
    public bool reverse;
    public bool movilAttach;
    /// <summary>
    /// Move flags: any flag that is set makes FixedUpdate step that way each time canMove returns;
    /// only Check clears them, and it clears all four together.
    /// </summary>
    public bool moveWest;
    public bool moveEast;
    public bool moveNorth;
    public bool moveSouth;
    public bool horizontalMove;
    /// <summary>
    /// When set, the timed 90° turns stop; the ray check still runs.
    /// </summary>
    public bool testRotate;

    /// <summary>
    /// Facing as 1 North, 2 East, 3 South, 4 West, matching the 0°, 90°, 180° and 270° turns;
    /// starts from initialRotate.
    /// </summary>
    private int faceCardinal;
    private float movingTime;
    /// <summary>
    /// rotateTime counts seconds since the last timed turn; maxTime is the current wait.
    /// </summary>
    private float rotateTime;
    private float maxTime;

    public static float movementSpeed = 3f;

    public cardinals directionAttach;

    public Material free;
    public Material blocked;

    public GameObject northCheck;
    public GameObject southCheck;
    public GameObject eastCheck;
    public GameObject westCheck;
    public GameObject NECheck;
    public GameObject NWCheck;
    public GameObject SECheck;
    public GameObject SWCheck;

    private Vector3 initialPosition;
    private Vector3 finalPosition;
    private Vector3 directionVector;
    private Vector3 speed;
    public CharacterController characterController;

    public Animator charAnimator;
    public GameObject Avatar;

    /// <summary>
    /// Starting facing, in the same 1–4 scheme as faceCardinal.
    /// </summary>
    public int initialRotate;
    AudioSource source;

    void Start()
    {
        // With every flag cleared the enemy stays on its cell until the ray first finds the
        // Player.
        moveWest = moveEast = moveNorth = moveSouth = false;
        faceCardinal = initialRotate;
        // Random.Range with int arguments excludes the upper bound, so the wait is 2 or 3 seconds.
        maxTime = Random.Range(2, 4);
        movingTime = 0;
        
        canMove = true;
        moving = false;
        reverse = false;
        movilAttach = false;
        directionAttach = cardinals.None;
        
        source = GetComponent<AudioSource>();

        characterController = GetComponent<CharacterController>();
        // Values outside 1–4 only log and leave the Avatar as placed.
        switch(faceCardinal){
            case 1:
                Avatar.transform.rotation = Quaternion.identity;
                break;
            case 2:
                Avatar.transform.rotation = Quaternion.identity;
                Avatar.transform.Rotate((Vector3.up * 90), Space.World);
                break;
            case 3:
                Avatar.transform.rotation = Quaternion.identity;
                Avatar.transform.Rotate((Vector3.up * 180), Space.World);
                break;
            case 4:
                Avatar.transform.rotation = Quaternion.identity;
                Avatar.transform.Rotate((Vector3.up * 270), Space.World);
                break;
            default:
                Debug.Log("ERROR INICIALIZACION FACING ENEMY 2");
                break;
        }
        
    }

    void FixedUpdate()
    {
        // The timer also runs during steps, so a turn can follow as soon as a step ends if the
        // wait has already passed.
        rotateTime += Time.deltaTime;
        if (rotateTime > maxTime && !moving && !testRotate) {
            rotateTime = 0;
            maxTime = Random.Range(2, 4);
            // Timed turns add 90° to the current facing instead of setting it, and faceCardinal
            // follows: 4 wraps to 1 and any other value adds one, so an initialRotate of 0 becomes
            // 1 after the first turn.
            Avatar.transform.Rotate((Vector3.up * 90), Space.World);
            if (faceCardinal == 4) { 
                faceCardinal = 1;
            }
            else {
                faceCardinal++;
            }
        }

        //raycast
        RaycastHit hit;
        // Uses the Avatar's forward, since only the Avatar is turned.
        Vector3 direction = Avatar.transform.TransformDirection(Vector3.forward);

        // With no distance given the ray has unlimited range, so a Player anywhere in line counts
        // if nothing else is hit first.
        if (Physics.Raycast(transform.position, direction, out hit))
        {
            Debug.DrawRay(transform.position, direction * hit.distance, Color.yellow);
            if(hit.collider.tag == "Player"){
                Debug.Log("Player IN FRONT of " + hit.distance);
                // Turning 180° and adding or subtracting 2 keeps faceCardinal in step: facing 2
                // (East) becomes 4 (West) and moveWest is set, so it walks away from where the ray
                // hit.
                Avatar.transform.Rotate((Vector3.up * 180), Space.World);
                switch(faceCardinal){
                    case 1:
                        faceCardinal += 2;
                        moveSouth = true;
                        break;
                    case 2:
                        faceCardinal += 2;
                        moveWest = true;
                        break;
                    case 3:
                        faceCardinal -= 2;
                        moveNorth = true;
                        break;
                    case 4:
                        faceCardinal -= 2;
                        moveEast = true;
                        break;
                    default:
                        Debug.Log("ERROR INICIALIZACION FACING ENEMY 2");
                        break;
                }
                
            }
        }


        if (!moving)
        {
            // While attached and idle the animator slows; Check raises it again when a step is
            // allowed.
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
            // With a 0.02 s fixed step a move takes about 25 ticks of 0.04 units each.
            if (movingTime < 1f)
            {
                transform.Translate(directionVector * Time.deltaTime * 2);
                movingTime += Time.deltaTime * 2;
            }
            else
            {
                // The snap fixes the world end cell, and canMove returns before the flag checks
                // below, so a set flag starts the next step in this same tick.
                transform.position = finalPosition;
                moving = false;
                canMove = true;
                Debug.Log("StopMoving");
            }
        }

        // Each block needs canMove and clears it when it starts a step, so only one step starts
        // per tick; Check runs only when its flag and canMove are both set.
        if (moveWest && canMove && Check(cardinals.West))
        {
            initialPosition = transform.position;
            finalPosition = initialPosition + new Vector3(-1, 0, 0);
            directionVector = Vector3.left;

            movingTime = 0;

            canMove = false;
            moving = true;

            if (!movilAttach) {
                charAnimator.SetBool("moving", true);
            }
        }
        // Because a refused Check clears every flag, a blocked West also cancels any other flag in
        // the same tick.
        if (moveEast && canMove && Check(cardinals.East))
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
        if (moveNorth && canMove && Check(cardinals.North))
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
        if (moveSouth&& canMove && Check(cardinals.South))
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
    /// Same probe and facing rules as enemy1Move.Check. A refusal instead clears all four move
    /// flags and sets the animator's moving bool to false, so the walk stops at the first blocked
    /// cell.
    /// </summary>
    public bool Check(cardinals cardinal) {
        switch (cardinal) {
            case cardinals.North:

                if (northCheck.GetComponent<checkAvailability>().free == true)
                {
                    // Heading North with directionAttach East also needs NECheck free, and with
                    // West needs NWCheck.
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
                            // Clearing every flag ends the walk; the enemy then waits for the ray
                            // to find the Player again.
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                    moveWest = moveEast = moveNorth = moveSouth = false;
                    charAnimator.SetBool("moving", false);
                    return false;
                }
            case cardinals.South:
                
                if (southCheck.GetComponent<checkAvailability>().free == true)
                {
                    if (directionAttach == (cardinals.East))
                    {
                        if (SECheck.GetComponent<checkAvailability>().free == true)
                        {
                            if (!movilAttach)
                            {
                                Avatar.transform.rotation = Quaternion.identity;
                                // Resetting to identity before Rotate makes the 180° facing
                                // absolute.
                                Avatar.transform.Rotate((Vector3.up * 180), Space.World);
                            }
                            else {
                                charAnimator.speed = 3f;
                            }
                            return true;
                        }
                        else
                        {
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                    moveWest = moveEast = moveNorth = moveSouth = false;
                    charAnimator.SetBool("moving", false);
                    return false;
                }
            case cardinals.East:
                if (eastCheck.GetComponent<checkAvailability>().free == true)
                {

                    // For East the side probe is NE or SE depending on directionAttach North or
                    // South.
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
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                    moveWest = moveEast = moveNorth = moveSouth = false;
                    charAnimator.SetBool("moving", false);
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
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                            moveWest = moveEast = moveNorth = moveSouth = false;
                            charAnimator.SetBool("moving", false);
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
                    moveWest = moveEast = moveNorth = moveSouth = false;
                    charAnimator.SetBool("moving", false);
                    return false;
                }
            // cardinals.None or any other value counts as blocked and stops the walk.
            default:
                moveWest = moveEast = moveNorth = moveSouth = false;
                charAnimator.SetBool("moving", false);
                return false;
        }
    }

    public void reverseWalk() {
        reverse = !reverse;
    }

}
