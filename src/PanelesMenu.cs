using UnityEngine;

public class PanelesMenu : MonoBehaviour
{
    //Indica si el menu lateral esta encendido
    public bool menu;

    //navegacion de los paneles
    public GameObject siguiente;
    public GameObject anterior;

    //Panel del menu lateral
    public GameObject panel;

    //Variables para cambiar entre escena
    private GuardarInfo escenaActual;



    public void Start()
    {
        // Needs an active object named "GestordeInformacion" with a GuardarInfo component when
        // Start runs.
        escenaActual = GameObject.Find("GestordeInformacion").GetComponent<GuardarInfo>();
    }

    public void Update()
    {
        //Desactivar Menu
        if (escenaActual.menuapagado == true)
        {
            menu = false;
        }

        //Ocultar el menu lateral al navegar
        if (menu == false)
        {
            panel.SetActive(false);
        }
    }

    //Navegacion
    public void Anterior()
    {
        // Shows the target panel before hiding this one. Once hidden, this object's Update stops
        // running.
        anterior.SetActive(true);
        gameObject.SetActive(false);
    }

    public void Siguiente()
    {
        siguiente.SetActive(true);
        gameObject.SetActive(false);
    }

    //Cerrar manuales
    public void Cerrar()
    {
        panel.SetActive(false);
    }

    //Abrir manuales
    public void Abrir()
    {
        escenaActual.menuapagado = false;
        menu = true;
        panel.SetActive(true);
    }

    //Ir al enlace especificado
    public void Enlace()
    {
        Application.OpenURL("http://desarrollo-inmobiliario.example/perfil.php?Y3Q9MTU3JnNjPTEwNg");
    }

}
