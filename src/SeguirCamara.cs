using UnityEngine;

public class SeguirCamara : MonoBehaviour
{
    //Determinar el objeto que se seguira
    public GameObject Camara;
    
    //Se ejecuta al cargar el juego
    void Start()
    {
        //El objeto a seguir sera la camara llamada ARCamera
        Camara = GameObject.Find("ARCamera");
    }

    //Se ejecuta cada frame
    void Update()
    {
        //El objeto se orienta hacia la camara
         transform.LookAt(Camara.transform);     
        
    }
}
