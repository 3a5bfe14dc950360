using UnityEngine;

/// <summary>
/// Character controller for the tutorial: reads keys, picks a state, moves the CharacterController
/// and plays the matching animation.
/// </summary>
public class SistemaMovimientosB : MonoBehaviour {


    public float velocidadVertical;
    private float velocidadMovimiento;
    public float velocidadCamara;

    //direccion = direccion de movimiento, colisiones = si algo choco contra el personaje
    private CollisionFlags colisiones;
    

    //si esta haciendo el movimiento de salto
    //si la altura de maxima del salto a sido alcanzada
    private bool saltando;
    private bool alturaMaximaAlcanzada;

    //si el usuario oprimio la tecla de correr, usen esto para cuando esta caminando o corriendo
    private float timerCorrer;
    private float timerSaltar;

    //con un booleano me permito ver si el personaje esta hablando o no 
    public bool hablando;
    public bool agachada;
    public bool puedeMoverse;

    public bool moviendose;
    public bool corriendo;
    public bool empezarCorrer;

    //se movera el personaje cuando este agachado osea va andar por ventilacion
    public bool entrarPaca;

    public bool moverCaja;

    public bool escuchando;


    public bool triste;
    private GameObject camara;

    public GameObject melisa;
    //modificable dentro de unity3d
    public float velocidadCaminando = 1.0f;
    public float velocidadTrotando = 3.0f;
    public float velocidadCorriendo = 8.0f;
    public float velocidadAgachada = 0.5f; 
    //rapidez de giro

    public float velocidadRotacion = 250.0f;
    private Vector3 direccionMovimiento = Vector3.zero;
    public float alturaSalto = 0.5f;
    public float gravedad = 10.0f;

    //para saber en que estado esta el personaje 
    public int estado;


    /// <summary>
    /// The order matters: estado holds these values as ints and CorrerAnimacion compares against
    /// the same casts.
    /// </summary>
    public enum estados {quieta,trotando, caminando, agachada, agachadaQuieta, saltando, hablando, corriendo, stop, hablar, escuchar, moviendoCaja, entrarPaca, triste};

    void Awake ()
    {
        // Begins facing the object's own forward so LookRotation below never gets a zero vector.
        direccionMovimiento = transform.TransformDirection(Vector3.forward);
        camara = GameObject.Find("Camera");
    }

    void Update ()
    {
        
        //saber si el usuario puede controlar al personaje
        if(puedeMoverse)
        {

            //llamamos el metodo de controlar camara
            MovimientoCamara ();

            // Gravity goes before the jump so a jump started this frame is not cut by the ground
            // reset.
            AplicarGravedad();
            Saltar();
            //se aplica la velocidad en el eje y, el movimiento de nuestro objeto y por ultimo
            //se multiplica por delta time para una velocidad constante
            Vector3 velocidad = new Vector3 (0, velocidadVertical, 0) + direccionMovimiento * velocidadMovimiento;
            velocidad *= Time.deltaTime;

            //definimos un angulo de rotacion acorde
            transform.rotation =Quaternion.LookRotation (direccionMovimiento);


            //enviamos la magnitud de velocidad directamente al metodo de movimiento,
            //no le decimos en que posicion queremos movernos eso es estatico
            //actualizamos colisiones con lo que retorna la funcion de move para saber que objetos estan cerca

            CharacterController personaje = GetComponent<CharacterController>();
            // The returned flags feed EnSuelo on the next frame, so the ground check always lags
            // one frame.
            colisiones = personaje.Move(velocidad);
        }


       
        // H toggles talking; CambiarEstadoHablando then locks or frees movement and the orbit
        // camera.
        if(Input.GetKeyUp(KeyCode.H))
        {
            if(hablando == false)
            {
                hablando = true;
                estado = (int)estados.hablando;
                
            }else
            {
                hablando = false;
            }
        }

        //para si el usuario decide agacharse
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            agachada = true;
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            agachada = false;
        }
        if (Input.GetKeyDown(KeyCode.LeftAlt))
        {
            moverCaja = true;

        }
        if (Input.GetKeyUp(KeyCode.LeftAlt))
        {
            moverCaja = false;
        }
        // Entering the vent can only start while standing up.
        if (Input.GetKeyDown(KeyCode.LeftControl) && agachada == false)
        {
            entrarPaca = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            entrarPaca = false;
        }
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            triste = true;
        }
        if (Input.GetKeyUp(KeyCode.Tab))
        {
            triste = false;
        }

        

        // Runs every frame even when movement is locked, so talking can always release control
        // again.
        CambiarEstadoHablando();
        CambiarEstadoCorriendo();

        //llamamos la animacion correspondiente a la condicion actual
        CorrerAnimacion();

        EnMovimiento();
    }

    //metodo para ver que pasa cuando el personaje esta asiendo una conversacion
    private void CambiarEstadoHablando()
    {
        if(hablando == true)
        {
            Screen.showCursor = (true);
            puedeMoverse = false;
            
            camara.GetComponent<ControlCamara>().enabled = false;
            Screen.showCursor = (true);
        }else
        {
            // Runs every frame while not talking, so other code cannot keep puedeMoverse false or
            // the camera off.
            puedeMoverse = true;
            camara.GetComponent<ControlCamara>().enabled = true;
            Screen.showCursor = (false);
        }
    }

    //revisamos si el usuario quiere correr o trotar
    private void CambiarEstadoCorriendo()
    {
        // Letting go of W while running opens a grace window; running stops 0.57 s later unless W
        // is tapped again.
        if (Input.GetKeyUp(KeyCode.W) && corriendo == true)
        {
            empezarCorrer = true;
            timerCorrer = Time.time;
        }

        if (empezarCorrer == true && corriendo == true && (timerCorrer + 0.57) <= Time.time)
        {
            corriendo = false;
            empezarCorrer = false;
        }

        //si se le da dos veces a la w, el usuario esta corriendo
        if (Input.GetKeyDown(KeyCode.W))
        {
            // A second W press within 0.5 s of the last one starts running, and a press while the
            // stop window is open keeps running.
            if ((timerCorrer + 0.500) >= Time.time || empezarCorrer == true)
            {
                corriendo = true;
                empezarCorrer = false;
            }
            timerCorrer = Time.time;
        }
    }

    private void EnMovimiento()
    {
        // Any state but standing, crouched idle or talking counts as moving.
        if (estado != (int)estados.quieta && estado != (int)estados.agachadaQuieta && estado != (int)estados.hablando)
        {
            moviendose = true;
        }else
        {
            moviendose = false;
        }
    }

    private void MovimientoCamara ()
    {
        //definir un vector perpendicular que alinie con la camara, 
        Transform camaraMoviendo = Camera.main.transform;
        
        Vector3 camaraForward = camaraMoviendo.TransformDirection (Vector3.forward);

        // The camera's forward is flattened onto the ground so looking up or down does not slow
        // movement.
        camaraForward.y = 0;
        
        //se normaliza la informacion
        camaraForward = camaraForward.normalized;
        // Right vector is forward turned 90 degrees about Y, for example forward (0,0,1) gives
        // right (1,0,0).
        Vector3 camaraRight = new Vector3(camaraForward.z, 0, -camaraForward.x);

        float x = Input.GetAxisRaw("Vertical");

        //si es 1 derecha, -1 izquierda
        float momentX = Input.GetAxisRaw("Horizontal");
        
        //si no hay movimiento del usuario el personaje no se tiene que mover, el personaje tiene su comportamiento por predeterminado.
        if (x == 0 && momentX == 0)
        {
            if (corriendo)
            {
                estado = (int)estados.stop;
            }
            else
            {
                estado =(int)estados.quieta;
            }

        }else
        {

            if (!agachada)
            {
                if (corriendo)
                {
                    estado = (int)estados.corriendo;
                }
                else
                {
                    estado = (int)estados.trotando;
                }

            }
        }
       
        //suma de las dos velocidades alineadas, 
        Vector3 direccion = new Vector3( 0, 0, 0) + momentX * camaraRight + x * camaraForward;
        
        if(direccion != Vector3.zero)
        {
            //se actualiza la direccion obtenida con los datos de la velocidad tomando
            //como parametro la direccion anterior, codigo archivo topdown controller
            //la nueva direccion toma el efecto de rotacion por medio de la direccion anterior

            direccionMovimiento = Vector3.RotateTowards(direccionMovimiento, direccion,
                                                        velocidadRotacion * Mathf.Deg2Rad * Time.deltaTime, 1000.0f);

            direccionMovimiento = direccionMovimiento.normalized;		

		}

        //calcular la velocidad de movimiento

        //obtenemos un valor entre 0 y 1
        velocidadCamara = Mathf.Min(direccion.magnitude, 1.0f);

        //dependiendo en el estado en el que se encuentra el personaje la velocidad se multiplica. si esta caminando esta a uno y se le suma, 
        //si esta en 6 y corriendo por ejemplo va a ser mas rapido, con la velocidad de Corriendo
        if (agachada)
        {
            corriendo = false;
            entrarPaca = false;
            velocidadCamara *= velocidadAgachada;
            if (x == 0 && momentX == 0)
            {
                estado = (int)estados.agachadaQuieta;
            }
            else
            {
                estado = (int)estados.agachada;
            }
        }
        else if (saltando)
        {
            estado = (int)estados.saltando;
        }

        else if (estado == (int)estados.trotando)
        {
            velocidadCamara *= velocidadTrotando;
        }
        else if (estado == (int)estados.corriendo)
        {
            velocidadCamara *= velocidadCorriendo; 
        }

        // Clears the crouch flag once any state outside the crouch group has been chosen.
        if (estado != (int)estados.agachada && estado != (int)estados.agachadaQuieta &&  estado != (int)estados.hablando)
        {
            agachada = false;
        }

        // These overrides run in order, so talking beats sad, sad beats vent and vent beats box
        // pushing.
        if (moverCaja)
        {
            if (x != 0 || momentX != 0)
            {
                estado = (int)estados.moviendoCaja;
            }
        }

        if (entrarPaca)
        {
            estado = (int)estados.entrarPaca;
        }

        if (triste)
        {
            estado = (int)estados.triste;
        }

        if (hablando)
        {
            estado = (int)estados.hablando;
        }

        // Speed eases toward the target at rate 5 per second so starts and stops are smooth.
        velocidadMovimiento = Mathf.Lerp(velocidadMovimiento, velocidadCamara, 5.0f * Time.deltaTime);

    }

    //revisa si el personaje esta tocando el suelo
    private bool EnSuelo()
    {
        // True only if the last Move call touched something beneath the character.
        return (colisiones & CollisionFlags.CollidedBelow) != 0;
    }

    //al no tener espacio el personaje no puede brincar mientras esta agachado
    private void Saltar()
    {
        if (EnSuelo() && agachada == false)
        {
            // A jump needs the button held and at least 1 s since the last jump.
            if (Input.GetButton("Jump") && (timerSaltar + 1.0f) < Time.time)
            {
                timerSaltar = Time.time;
                //si el jugador esta tocando el suelo y presiono la barra espaciadora
                //abrir el valor de velocidad vertical graves (raiz de gravedad por altura por 2)

                velocidadVertical = Mathf.Sqrt(2.0f * alturaSalto * gravedad);
                saltando = true;
                alturaMaximaAlcanzada = false;
            }
            else
            {
                saltando = false;
            }
        }
    }

    private void AplicarGravedad()
    {
        //si  el personaje esta saltando y la altura maxima a la que puede saltar el personaje no ha sido alcanzada 
        if (saltando && !alturaMaximaAlcanzada && velocidadVertical <= 0)
        {
            alturaMaximaAlcanzada = true;
        }

        if (EnSuelo())
        {
            // Zeroed on the ground so falling speed does not build up while standing.
            velocidadVertical = 0.0f;
        }
        else
        {
            //subtraer gravedad a la velocidad vertical, la fuerza que lo empuja hacia abajo es la gravedad.
            //se multiplica por delta time para que sea constante, complementario al hacer un salo porque hace un efecto de curva
            velocidadVertical -= gravedad * Time.deltaTime;
        }
    }

    private void CorrerAnimacion()
    {
        switch (estado)
        {
            case (int)estados.quieta:
                    melisa.animation.CrossFade("Estatica");
                
                 break;
            case (int)estados.caminando:
                 melisa.animation.CrossFade("Caminar");
                 break;
            case (int)estados.agachada:
                melisa.animation.CrossFade("CaminarAgachada");
                 break;
            case (int)estados.agachadaQuieta:
                melisa.animation.CrossFade("Agachada");
                 break;
            case (int)estados.trotando:
                melisa.animation.CrossFade("Caminar");
                 break;
            case (int)estados.saltando:
                melisa.animation.CrossFade("Saltar");
                 break;
            case (int)estados.hablando:
                melisa.animation.CrossFade("Hablando");
                 break;
            case (int)estados.corriendo:
                melisa.animation.CrossFade("Correr");
                 break;
            case (int)estados.stop:
                melisa.animation.CrossFade("Estatica");
                 break;
            case (int)estados.hablar:
                melisa.animation.CrossFade("Hablando");
                 break;
            case (int)estados.escuchar:
                melisa.animation.CrossFade("Escuchando");
                 break;
            case (int)estados.moviendoCaja:
                melisa.animation.CrossFade("EmpujandoCaja");
                 break;
            case (int)estados.entrarPaca:
                melisa.animation.CrossFade("EntrarPaca");
                // Sets crouch once, after the length of the default clip, which may not be the vent
                // clip.
                if (!IsInvoking("EnPaca"))
                    Invoke("EnPaca", melisa.animation.clip.length);
                 break;
            case (int)estados.triste:
                melisa.animation.CrossFade("Triste");
                break;
        }

    }
    public void EnPaca()
    {
        agachada = true;
    }

}
