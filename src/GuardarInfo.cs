using UnityEngine;

public class GuardarInfo : MonoBehaviour
{
    //Indica si el menu lateral esta apagado
    public bool menuapagado;
}
