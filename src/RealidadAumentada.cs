using UnityEngine;

public class RealidadAumentada : MonoBehaviour
{
    //Determina el area de realidad aumentada
    public GameObject ImageTarget;
    //Determinar el modelo en 3D que se prendera en la RA 
    public GameObject Modelo3D;
    //Determinar cual de los botones se apagara
    public GameObject Boton1;
    //Determinar cual de los bonotes se encendera
    public GameObject Boton2;
  
    //Metodo para apagar la RA
    public void Apagar ()
    {
        // Apagar and Prender set opposite states, so only one of the two buttons is ever shown.
        ImageTarget.SetActive(false);
        Modelo3D.SetActive(true);
        Boton1.SetActive(false);
        Boton2.SetActive(true);
    }

    //Metodo para encender la RA
    public void Prender()
    {
        ImageTarget.SetActive(true);
        Modelo3D.SetActive(false);
        Boton1.SetActive(true);
        Boton2.SetActive(false);
    }
}
