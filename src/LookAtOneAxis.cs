/*
 * Switches between AR and a fixed-camera view and turns this object toward a target. Start looks
 * up scene objects by name, aims at the AR camera, then hides the off-mode canvas and deactivates
 * itself. ApagarRA reparents the camera under Pivote, reactivates this object and aims it, and
 * Update keeps aiming while Seguir is set. EncenderRA restores the starting state by reloading the
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LookAtOneAxis : MonoBehaviour
{
    [Header("Configrar RA")]
    public GameObject CanvasRAEncendida;
    public GameObject CanvasRAApagada;
    public GameObject CamaraRA;
    public GameObject ImageTarget;
    public GameObject Observador;
    public GameObject Pivote;

    [Header("Ver GameObject")]
    public GameObject Target;

    public bool x;
    public bool y;
    public bool z;

    public bool Seguir;
    Vector3 targetposition;

    public void Start()
    {
        CanvasRAEncendida = GameObject.Find("Canvas RA Encendida");
        CanvasRAApagada = GameObject.Find("Canvas RA Apagada");
        CamaraRA = GameObject.Find("ARCamera");
        ImageTarget = GameObject.Find("ImageTarget");
        Observador = gameObject;
        Pivote = GameObject.Find("Pivote");
        Target = CamaraRA;
        CanvasRAApagada.SetActive(false);
        // Deactivating stops Update until ApagarRA reactivates this object, which is also
        // Observador.
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (Seguir == true)
        {
           Look();
        }
    }

    public void Look()
    {
        // Exactly one flag must be set; otherwise targetposition keeps its last value, which
        // starts as the zero vector. Example: with only x set, Observador at (2,0,0) and Target at
        // (5,3,4), the point looked at is (2,3,4).
        if (x == true && y == false && z == false)
        {
            targetposition = new Vector3(Observador.transform.position.x, Target.transform.position.y, Target.transform.position.z);
        }

        if (x == false && y == true && z == false)
        {
            targetposition = new Vector3(Target.transform.position.x, Observador.transform.position.y, Target.transform.position.z);

        }

        if (x == false && y == false && z == true)
        {
            targetposition = new Vector3(Target.transform.position.x, Target.transform.position.y, Observador.transform.position.z);
        }

      
           Observador.transform.LookAt(targetposition);
        

    }

   //Metodo para prender la realidad aumentada
    public void EncenderRA()
    {
        // Reloading builds fresh scene objects, so Start runs again on them.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
  
    public void ApagarRA()
    {
        CanvasRAEncendida.SetActive(false);
        CanvasRAApagada.SetActive(true);
        CamaraRA.transform.parent = Pivote.transform;
        CamaraRA.transform.localPosition = new Vector3(0, 0, -113.6f);
        CamaraRA.transform.localRotation = Quaternion.identity;
        ImageTarget.SetActive(false);
        Observador.SetActive(true);
        Look();
    }
}
