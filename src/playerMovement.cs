using UnityEngine;

public enum cardinals {
    None,
    North,
    South,
    East,
    West
}

/*La clase principal del movimiento del personaje, basicamente es la madre de todas las madres
 *este gestiona todos los movimientos de la manera mas simple posible. Asi que un 10 con peureta para
 * el pequeñito
 */

public class playerMovement : MonoBehaviour {

    //BASICAMENTE TODAS LAS VARIABLES PUBLICAS DE TIPO BOOLEANO

    public bool canMove; //saber si car puede moverse o no
    public bool moving; //saber si esta en proceso de movimiento o no
    public bool movilAttach; // Esta atado a movil o no
    private float movingTime; //el tiempo que lleva en movimiento

    //Variables auxiliares que notifican las diferentes direcciones en auxiliar de las diferentes opciones

    public cardinals directionAttach;


    //Estos dos son Materials. El primero simboliza el material que define que la direccion esta libre, y
    //el segundo nos dice que esta ocupada. En la simulacion tendran que ser con objetos no invisibles invisibles

    public Material free;
    public Material blocked;

    //Ocho variables GameObject que estan a modo direcciones y esquemas gráficos
    // En una primera fase, son las direcciones principales
    // En el segundo grupo, son los ángulos


    public GameObject northCheck;
    public GameObject southCheck;
    public GameObject eastCheck;
    public GameObject westCheck;

    public GameObject NECheck;
    public GameObject NWCheck;
    public GameObject SECheck;
    public GameObject SWCheck;

    // Cuatro variables de tipo Vector3 que son auxiliares para el movimiento del personaje.
    //InitialPosition= posición inicial. FinalPosition = posición final.
    private Vector3 initialPosition;
    private Vector3 finalPosition;
    private Vector3 directionVector;
    private Vector3 speed;


    //La estrella del espectaculo. El character controller que permite al personaje interactuar de manera activa con
    //el mundo del juego.
    public static CharacterController characterController;

    public static float movementSpeed = 3f;  // no se usa

    //El bicho que lleva la animacion del personaje
    //Se lo coge del componente del personaje
    public Animator charAnimator;

    //Referencia para un hijo del personaje, que sera el que pase mas tiempo animado
    public GameObject Avatar;

    // Source del personaje, sacamos los sonidos del de el, como no
    private AudioSource source;

    //recursos de los sonidos que se van a reproducir
    public AudioClip walkSound;
    public AudioClip pushSound;
    public AudioClip teleportSound;



    //Todos los valores que hace falta inicializar se ponen en este metodo a modo de constructor basico.
    void Start() {
        movingTime = 0f;        //Tiempo movido de movimiento en 0
        canMove = true;          //El personaje puede moverse (siempre y cuando no estes haciendo nada)
        moving = false;         //El personaje no esta en movimiento (lo inicializamos en false)
        movilAttach = false;     // El personaje por defecto no esta atado a ningun cubo movil

        directionAttach = cardinals.None;                       //Esto es para diferenciar la direccion del movil.

        source = GetComponent<AudioSource>();                   // Iniciacion rapida de los sonidos
        characterController = GetComponent<CharacterController>();
    }

    //Mal considerado metodo. En el se ponen las instrucciones que tienen que ver mas directamente con las fisicas
    //del personaje.
    void FixedUpdate()
    {
        if (moving) {
            // Each tick moves directionVector * deltaTime * 2 and adds deltaTime * 2 to
            // movingTime, so a step lasts about half a second and covers about one unit. Example:
            // at 0.02 s per tick, 25 ticks give 25 * 0.04 = 1.0.
            if (movingTime < 1)  // Condiciones del movimiento visual.
            
            {
                transform.Translate(directionVector * Time.deltaTime*2);    //Este es el movimiento que ocurre cuando el
                movingTime += Time.deltaTime*2;                     //jugador toca la tecla correspondiente. Se dirige
                                                                    // en la dirección que haya sido pulsado
            } else {                                                // Si el tiempo de movimiento llega a 1, quiza ocurre varias de las
                                                                    // siguientes circunstancias. 
                transform.position = finalPosition;                 // el personaje toma la posicion final de tipo Vector3.
                // Both flags are cleared here, which is what lets Update start the next step.
                moving = false;      //Independientemente del caso anterior, le decimos al personaje que esta en reposo 
                canMove = true;     // y que puede moverse

            }
                
        }
    }

    void Update()
    {
        // This block only touches animation, and only between steps, so releasing the keys
        // mid-step does not stop the walk animation early.
        if (!moving) {                      

            if (movilAttach) {                      //Si el personaje esta atado a un movil, convenientemente pondremos una animacion
                // While dragging and idle, the animation is slowed to 0.3; Check raises it to 3
                // whenever a dragging step is allowed.
                charAnimator.speed = 0.3f;          // de agarrar un movil y pasamos su velocidad a 0.3f, que parece ser una condicion adecuada
                                                    // para pasear un rato con el movil a cuestas.
            }

            if (!movilAttach        //super complicado este, fijaos
                && Input.GetAxis("Vertical") == 0        // esta fuera del if anterior ya que 
                && Input.GetAxis("Horizontal") == 0) {    // notamos que una accion llama a la outra o tiene que ver una con la otra
                charAnimator.SetBool("moving",false);   // Si el personaje no esta atado (condicion lógica cumulativa) a un movil, y no 
                                                        // no esta tocando los ejes, este pierde ipsofacto su animacion, queda pegado al suelo.
            }

        }

        //Input axis ("Horizontal) es un robotazo que notifica que se esta pulsando los ejes horizontales, y que retorna un float de valor
        //-1 cuando se toca A, 0 si no se toca nada, y 1 cuando se toca la D. De aqui el componente logico Axis < 0 (significa que el axis esta tocado hacia
        //la izquierda)
        if (Input.GetAxis("Horizontal") < 0 // la condicion logica cambenterior
            && canMove // que tiene que poder moverse el personaje
            && Check(cardinals.West)) // y que frontalmente la direccion tiene que estar libre
        {

            initialPosition = transform.position;           //la posicion inicial coge el valor de la posicion en ese momento 
            // finalPosition is measured from the position at the start of the step, not from a
            // grid-rounded one.
            finalPosition = initialPosition + new Vector3(-1f, 0f, 0f);  // la final, por si hiciera falta, coge el valor en la direccion
            // que guste. En este caso la izquierda
            directionVector = Vector3.left;                     //son tres variables auxiliares muy estrechas con los ejes del problema
            movingTime = 0f;                                    //restblecemos el tiempo de movimiento a 0 cuando toque.
            // canMove stays false until FixedUpdate finishes the step, which blocks another step
            // from starting mid-move.
            canMove = false;                                    //no puede moverse ya (ya esta haciendolo)
            moving = true;

            if (!movilAttach) {                                // en caso de que no este atado a un movil

                charAnimator.SetBool("moving", true);         //ponedle la animacion
                source.PlayOneShot(walkSound, 1f);
            } else {                                            //por el contrario, en el caso de que este atado a un movil,
                source.PlayOneShot(pushSound, 1f);          //suena el empuje
            }
            

        }


        //La misma maniobra que la anterior, me remito a todo lo anterior
        if (Input.GetAxis("Horizontal") > 0
            && canMove 
            && Check(cardinals.East)) {

            initialPosition = transform.position;
            finalPosition = initialPosition + new Vector3(1f, 0f, 0f);
            directionVector = Vector3.right;
            movingTime = 0f;

            canMove = false;
            moving = true;

            if (!movilAttach) {

                charAnimator.SetBool("moving", true);
                source.PlayOneShot(walkSound,1f);
            } else {
                source.PlayOneShot(pushSound,1f);
            }

            
        }


        if (Input.GetAxis("Vertical") > 0
            && canMove 
            && Check(cardinals.North)) {

            initialPosition = transform.position;
            finalPosition = initialPosition + new Vector3(0f, 0f, 1f);
            directionVector = Vector3.forward;
            movingTime = 0f;

            canMove = false;
            moving = true;

            if (!movilAttach) {

                charAnimator.SetBool("moving", true);
                source.PlayOneShot(walkSound, 1f);
            } else {
                source.PlayOneShot(pushSound, 1f);
            }

            
        }

        if (Input.GetAxis("Vertical") < 0 
            && canMove 
            && Check(cardinals.South)) {

            initialPosition = transform.position;
            finalPosition = initialPosition + new Vector3(0f, 0f, -1f);
            directionVector = Vector3.back;
            movingTime = 0f;

            canMove = false;
            moving = true;

            if (!movilAttach) {

                charAnimator.SetBool("moving", true);
                source.PlayOneShot(walkSound, 1f);
            } else {
                source.PlayOneShot(pushSound, 1f);
            }

        }


        // speed is never assigned in this class, so it keeps its default of zero. This Move call
        // adds no displacement; the actual movement comes from transform.Translate.
        characterController.Move(speed * Time.deltaTime);
        
    }


    //Metodo que check que el frente del personaje en cuestion, si la respectiva checkAvailability
    //esta libre.
    public bool Check(cardinals cardinal) { 


        // The rule is the same in every case. Dragging along the step axis, meaning the block is
        // in front or behind, needs only the main tile, because Enlarge already pushed that tile
        // one unit further out. Dragging perpendicular to the step needs the corner on the block's
        // side. Example: a block to the East plus a step North needs both northCheck and NECheck
        // to be free.
        switch (cardinal) {             //Basicamente le tienes que pasar un argumento que simboliza la direccion y dependiendo de esta

            case cardinals.North:



                if (northCheck.GetComponent<checkAvailability>().free) {      //el north esta libre

                    
                    // An attachment toward the opposite axis falls through to the plain check
                    // below, so a North or South attachment needs only northCheck here.
                    if (directionAttach == cardinals.East) {                 //Con el "north" anterior, compruebas si el jugador trae un
                                                                            //movil girado hacia la direccion opuesta [= East]
                        if (NECheck.GetComponent<checkAvailability>().free) { //Si esa condicion se cumple, compruebas si el angulo extra noreste
                                                                            // tambien esta libre, el cual necesitas obviamente para poder moverte hacia arriba.
                                                                            //Esto se repite ad infinitum para todas las direcciones y sus tres variaciones.
                            if (!movilAttach) {     //El Aux es un poco feo pero es que el main character no mira hacia dentro...

                                                    // Esto significa que el avatar (el modelo 3d del personaje) tendra que defenderse
                                                    //de el mismo cuando no lleve ningun movil atado
                                Avatar.transform.rotation = Quaternion.identity;  //El personaje vuelve a mirar al frente
                            } else {
                                charAnimator.speed = 3f;    //Sera guapa la animacion pero va lenta
                            }
                            return true;    //A mi me estaba costando encontrar la cima del if en todos los returns del método..
                        }
                        return false;   //Recordad que si no es el caso correcto, te vas a la mierda del todo.
                    }
                    if (directionAttach == cardinals.West) { //Similar a lo anterior
                        if (NWCheck.GetComponent<checkAvailability>().free) {
                            if (!movilAttach) {

                                Avatar.transform.rotation = Quaternion.identity;
                            } else {
                                charAnimator.speed = 3f;

                            }
                            return true;
                        }

                        return false;

                    }

                    if (!movilAttach) {     //Y por ultimo si el personaje no lleva movil


                        Avatar.transform.rotation = Quaternion.identity;
                    } else {
                        charAnimator.speed = 3f;

                    }
                    return true;
                }
                //En el caso de que el north no este libre, te dan por culo del todo y no te dejan que te muevas.
                return false;   





                //Pasa lo mismo por abajo, es lo mismo pero invertido.
            case cardinals.South:




                if (southCheck.GetComponent<checkAvailability>().free) {
                    if (directionAttach == cardinals.East) {
                        if (SECheck.GetComponent<checkAvailability>().free) {
                            // Resetting to identity first makes the Rotate absolute: 180 degrees
                            // for South, 90 for East and 270 for West, matching the yaw Enlarge
                            // uses.
                            if (!movilAttach) {
                                Avatar.transform.rotation = Quaternion.identity;

                                Avatar.transform.Rotate(Vector3.up * 180);
                            } else {
                                charAnimator.speed = 3f;

                            }
                            return true;
                        }

                        return false;

                    }
                    if (directionAttach == cardinals.West) {
                        if (SWCheck.GetComponent<checkAvailability>().free) {
                            if (!movilAttach) {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate(Vector3.up * 180);

                            } else {
                                charAnimator.speed = 3f;

                            }
                            return true;
                        }

                        return false;

                    }

                    if (!movilAttach) {
                        Avatar.transform.rotation = Quaternion.identity;
                        Avatar.transform.Rotate(Vector3.up * 180);

                    } else {
                        charAnimator.speed = 3f;

                    }
                    return true;
                }

                return false;

            case cardinals.East:        //Por sorpresa este tambien es igual


                if (eastCheck.GetComponent<checkAvailability>().free) {
                    if (directionAttach == cardinals.North) {
                        if (NECheck.GetComponent<checkAvailability>().free) {
                            if (!movilAttach) {
                                Avatar.transform.rotation = Quaternion.identity;

                                Avatar.transform.Rotate(Vector3.up * 90);
                            } else {
                                charAnimator.speed = 3f;

                            }
                            return true;
                        }

                        return false;

                    }
                    if (directionAttach == cardinals.South) {
                        if (SECheck.GetComponent<checkAvailability>().free) {

                            if (!movilAttach) {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate(Vector3.up * 90);

                            } else {
                                charAnimator.speed = 3f;

                            }
                            return true;
                        }

                        return false;

                    }

                    if (!movilAttach) {

                        Avatar.transform.rotation = Quaternion.identity;
                        Avatar.transform.Rotate(Vector3.up * 90);

                    } else {
                        charAnimator.speed = 3f;

                    }
                    return true;
                }

                return false;

            case cardinals.West:        //Igual
                if (westCheck.GetComponent<checkAvailability>().free) {
                    if (directionAttach == cardinals.North) {
                        if (NWCheck.GetComponent<checkAvailability>().free) {
                            if (!movilAttach) {
                                Avatar.transform.rotation = Quaternion.identity;

                                Avatar.transform.Rotate(Vector3.up * 270);
                            } else {
                                charAnimator.speed = 3f;

                            }
                            return true;
                        }

                        return false;

                    }
                    if (directionAttach == cardinals.South) {
                        if (SWCheck.GetComponent<checkAvailability>().free) {

                            if (!movilAttach) {
                                Avatar.transform.rotation = Quaternion.identity;
                                Avatar.transform.Rotate(Vector3.up * 270);
                            } else {
                                charAnimator.speed = 3f;

                            }
                            return true;
                        }

                        return false;

                    }

                    if (!movilAttach) {

                        Avatar.transform.rotation = Quaternion.identity;
                        Avatar.transform.Rotate(Vector3.up * 270);

                    } else {
                        charAnimator.speed = 3f;

                    }
                    return true;
                }

                return false;
            // None, or any unlisted value, never allows movement.
            default:
                return false;   //En caso de no ser llamado un cardinal correctamente, el sistema no te deja hacer nada.




        }
    }

    //2 métodos que le pasas la direccion y te cambia un par de valores
    public void Enlarge(cardinals cardinal) {
        switch (cardinal) {
            case cardinals.North:
                directionAttach = cardinals.North;
                NWCheck.gameObject.SetActive(true);
                NECheck.gameObject.SetActive(true);
                // The check moves one unit further out because the adjacent tile is now taken by
                // the block itself. A second Enlarge on the same side without BackToNormal would
                // push it out yet another unit.
                northCheck.transform.position += new Vector3(0f, 0f, 1f);
                charAnimator.SetBool("dragging", true);
                Avatar.transform.rotation = Quaternion.identity;

                break;

            case cardinals.South:
                directionAttach = cardinals.South;

                SECheck.gameObject.SetActive(true);
                SWCheck.gameObject.SetActive(true);
                southCheck.transform.position += new Vector3(0f, 0f, -1f);
                charAnimator.SetBool("dragging", true);
                Avatar.transform.rotation = Quaternion.identity;

                Avatar.transform.Rotate(Vector3.up * 180);
                break;

            case cardinals.East:
                directionAttach = cardinals.East;
                NECheck.gameObject.SetActive(true);
                SECheck.gameObject.SetActive(true);
                eastCheck.transform.position += new Vector3(1f, 0f, 0f);
                
                charAnimator.SetBool("dragging", true);
                Avatar.transform.rotation = Quaternion.identity;

                Avatar.transform.Rotate(Vector3.up * 90);
                break;

            case cardinals.West:
                directionAttach = cardinals.West;
                NWCheck.gameObject.SetActive(true);
                SWCheck.gameObject.SetActive(true);
                westCheck.transform.position += new Vector3(-1f, 0f, 0f);
                charAnimator.SetBool("dragging", true);
                Avatar.transform.rotation = Quaternion.identity;

                Avatar.transform.Rotate(Vector3.up * 270);

                break;

            default:
                break;
        }
    }


    /// <summary>
    /// Undoes Enlarge for the given side. The cardinal passed must match the one used in Enlarge,
    /// since only that side's check is moved back and its corners disabled.
    /// </summary>
    public void BackToNormal(cardinals cardinal) {
        switch (cardinal) {
            case cardinals.North:
                NWCheck.gameObject.SetActive(false);
                // The corners are forced to free while they are turned off, so a stale blocked
                // value cannot veto a step the next time they are enabled.
                NWCheck.gameObject.GetComponent<checkAvailability>().free = true;
                NECheck.gameObject.SetActive(false);
                NECheck.gameObject.GetComponent<checkAvailability>().free = true;



                northCheck.transform.position -= new Vector3(0f, 0f, 1f);
                directionAttach = cardinals.None;
                charAnimator.SetBool("dragging", false);
                // This restores normal animation speed after the 0.3 and 3 values set while
                // dragging.
                charAnimator.speed = 1f;



                break;

            case cardinals.South:
                SECheck.gameObject.SetActive(false);
                SECheck.gameObject.GetComponent<checkAvailability>().free = true;
                SWCheck.gameObject.SetActive(false);
                SWCheck.gameObject.GetComponent<checkAvailability>().free = true;
                // Subtracting (0, 0, -1) moves the check back by +1 on z, which exactly reverses
                // the -1 offset that Enlarge applied.
                southCheck.transform.position -= new Vector3(0f, 0f, -1f);
                directionAttach = cardinals.None;
                charAnimator.SetBool("dragging", false);
                charAnimator.speed = 1f;
                break;

            case cardinals.East:
                NECheck.gameObject.SetActive(false);
                NECheck.gameObject.GetComponent<checkAvailability>().free = true;
                SECheck.gameObject.SetActive(false);
                SECheck.gameObject.GetComponent<checkAvailability>().free = true;
                eastCheck.transform.position -= new Vector3(1f, 0f, 0f);
                directionAttach = cardinals.None;
                charAnimator.SetBool("dragging", false);
                charAnimator.speed = 1f;
                break;

            case cardinals.West:

                NWCheck.gameObject.SetActive(false);
                NWCheck.gameObject.GetComponent<checkAvailability>().free = true;
                SWCheck.gameObject.SetActive(false);
                SWCheck.gameObject.GetComponent<checkAvailability>().free = true;
                westCheck.transform.position -= new Vector3(-1f, 0f, 0f);
                directionAttach = cardinals.None;
                charAnimator.SetBool("dragging", false);
                charAnimator.speed = 1f;
                break;
            default:
                break;
        }
    }
}
