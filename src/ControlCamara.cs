/*
 * Orbits this camera around a character from mouse input and pulls it in when something blocks the
 * view. Start derives the first yaw from the character's facing. LateUpdate runs after the
 * character has moved; it turns the mouse axes into yaw and clamped pitch. It then places the
 * camera along a ray from a near point beside the character toward the ideal offset. Any hit not
 * tagged Enemy or Persona shortens that ray.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/ControladorCamara")]
public class ControlCamara : MonoBehaviour
{
    public float tiempoInterpolacion = 5.0f;
    public Transform personaje;
    public Vector3 distanciaPivoteCamara = new Vector3(1.3f, 0.4f, 0.0f);
    public Vector3 distanciaCamara = new Vector3(0.0f, -0.3994269f, -1.762722f);
    public Vector3 distanciaCercana = new Vector3(0.35f, 1.7f, 0.0f);
    public float velocidadCamaraH = 270f;
    public float velocidadCamaraV = 270f;
    public float anguloVertMax = 80f;
    public float anguloVertMin = -80f;

    private float distanciaCamaraMax;
    private float anguloH;
    private float anguloV;
    private Transform camara;
    private Vector3 posicionPersonaje;

    void Start()
    {
        // Replaced by the position set in the first LateUpdate.
        transform.position = -personaje.forward;

        camara = transform;
        posicionPersonaje = personaje.position;
        distanciaCamaraMax = 3.0f;

        float vectorAngulo1 = Vector3.Angle(personaje.forward, -Vector3.forward);
        float vectorAngulo2 = Vector3.Angle(personaje.forward, -Vector3.right);

        // Quadrant tests turn the character's facing into a yaw that puts the camera behind it.
        // For example, facing +z gives angles 180 and 90, so the last case gives yaw 0; facing +x
        // gives 90 and 180, so yaw 90.
        if (vectorAngulo2 >= 90 && vectorAngulo1 < 90 )
        {
            anguloH = 180 - vectorAngulo1;
        }

        if (vectorAngulo2 < 90 && vectorAngulo1 < 90)
        {
            anguloH = 180 + vectorAngulo1;
        }

        if(vectorAngulo2 < 90 && vectorAngulo1 >= 90)
        {
            anguloH = 270 + vectorAngulo2;
        }

        if (vectorAngulo2 >= 90 && vectorAngulo1 >= 90)
        {
            anguloH = vectorAngulo2 - 90;
        }

        anguloV = -4f;
    }

    void LateUpdate()
    {
        if (Time.deltaTime == 0f || Time.timeScale == 0f || personaje == null)
        {
            return;
        }

        anguloH += Mathf.Clamp(Input.GetAxis("Mouse X"), -1, 1) * velocidadCamaraH * Time.deltaTime;
        anguloV += Mathf.Clamp(Input.GetAxis("Mouse Y"), -1, 1) * velocidadCamaraV * Time.deltaTime;
        anguloV = Mathf.Clamp(anguloV, anguloVertMin, anguloVertMax);

        Quaternion rotacionEuler = Quaternion.Euler(-anguloV, anguloH, 0);
        Quaternion rotacionEulerH = Quaternion.Euler(0, anguloH, 0);
        camara.rotation = rotacionEuler;

        // Only height is smoothed; x and z snap to the character every frame.
        posicionPersonaje = Vector3.Lerp(posicionPersonaje, personaje.position, tiempoInterpolacion * Time.deltaTime);
        posicionPersonaje.x = personaje.position.x;
        posicionPersonaje.z = personaje.position.z;
        Vector3 posicionFinal = (posicionPersonaje + (rotacionEulerH * distanciaPivoteCamara) + (rotacionEuler * distanciaCamara));
        Vector3 posicionCercana = personaje.position + (rotacionEulerH*distanciaCercana);

        float distanciaCercanaDeseada = Vector3.Distance(posicionFinal, posicionCercana);

        // Distance eases toward the unblocked length, but a hit below resets it at once, so the
        // camera snaps in and eases back out.
        distanciaCamaraMax = Mathf.Lerp(distanciaCamaraMax, distanciaCercanaDeseada, 5 * Time.deltaTime);

        RaycastHit choque;
        Vector3 direccion = (posicionFinal - posicionCercana) / distanciaCercanaDeseada;
        
        float radioCamara = .3f;

        if (Physics.Raycast(posicionCercana, direccion, out choque, distanciaCamaraMax + radioCamara))
        {
            print(choque.collider.gameObject.tag);
            if (choque.collider.gameObject.tag != "Enemy" && choque.collider.gameObject.tag != "Persona")
            {
                distanciaCamaraMax = choque.distance - radioCamara;
            }
            
        }
        
        camara.position = posicionCercana + (direccion * distanciaCamaraMax);
    }
}
