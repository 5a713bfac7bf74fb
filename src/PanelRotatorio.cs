using UnityEngine;

public class PanelRotatorio : MonoBehaviour
{
    public GameObject PrefabRotar;
    public GameObject BotonRotar;
    public GameObject Area;

    //Determinar la posición inicial del prefab
    private float PosicionInicial;
    //Determinar la distancia a la que se coloca el prefab
    public float Distancia;
    



    /// <summary>
    /// Crear must run before Seguir, because Seguir moves whatever BotonRotar currently holds.
    /// </summary>
    public void Crear()
    {
        //Crear prefab
        BotonRotar = Instantiate(PrefabRotar);
        //Especificar la posicion en la que se encuentra el prefab
        BotonRotar.transform.parent = Area.transform;
        BotonRotar.transform.position = Input.mousePosition;
        PosicionInicial = BotonRotar.transform.position.x;

    }

    public void Seguir()
    {

        //El panel se posiciona en la misma posición que tiene el mouse o touch
        BotonRotar.transform.position = Input.mousePosition;
        //Determinar la distancia que hay desde el inicio del prefab hasta el final del prefab
        Distancia = BotonRotar.transform.position.x - PosicionInicial;
    }

    public void Destruir()
    {
        //Se destruye el prefab
        Distancia = 0;
        Destroy(BotonRotar);
    }
}
