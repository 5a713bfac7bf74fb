/*
 * Checks the example scene through the same entry points the console host uses. A new test
 * instance reloads the scene with Ejemplo.Cargar and runs its first frame, so every test starts
 * from the state Construir leaves. Steps either go through Paso, which runs an input line and then
 * a frame, or set fields and run frames directly. Objects are then found by name, including
 * inactive ones, and their active state, parent, position or facing is asserted.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using N = System.Numerics;

//La escena es estatica: las pruebas no corren en paralelo
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Cada prueba carga la escena del ejemplo y corre su primer frame
public class PruebasEscena
{
    /// <summary>
    /// xUnit builds one instance per test, so this reload happens before every test.
    /// </summary>
    public PruebasEscena()
    {
        Ejemplo.Cargar();
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Inactive objects are found too. A missing name gives null, which the destroyed-clone check
    /// relies on.
    /// </summary>
    static GameObject O(string nombre) => Ejemplo.Buscar(nombre);

    //Los nombrados que estan encendidos
    static string Encendidos(params string[] nombres) => string.Join(", ", nombres.Where(n => O(n).activeSelf));

    //Una linea de la entrada y un frame, como en el ejemplo
    static void Paso(string linea)
    {
        // Ejecutar also returns true when the called method throws, so this only fails on
        // unparsable lines, missing objects or missing methods.
        Assert.True(Ejemplo.Ejecutar(linea));
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// The expected direction is normalized, and the object's forward must lie within 1e-4 of it.
    /// </summary>
    static void Apunta(Vector3 direccion, string nombre) =>
        Assert.True(N.Vector3.Distance(N.Vector3.Normalize(direccion), O(nombre).transform.forward) < 1e-4f);

    [Fact]
    public void MarcadorEncontradoYPerdido()
    {
        // Repeating NOT_FOUND checks that the parts hide again after being found.
        foreach (var (estado, visible) in new[] { ("NOT_FOUND", false), ("TRACKED", true), ("NO_POSE", false),
            ("DETECTED", true), ("NOT_FOUND", false), ("EXTENDED_TRACKED", true) })
        {
            Paso("track " + estado);
            var partes = O("ImageTarget").transform.GetComponentsInChildren<Behaviour>(true)
                .Where(c => c is Renderer || c is Collider || c is Canvas).ToList();
            // The four parts are Casa's Renderer and Collider, Jardin's Renderer and Etiqueta's
            // Canvas. Jardin is inactive and still counts, because includeInactive is true.
            Assert.Equal(4, partes.Count);
            Assert.All(partes, c => Assert.Equal(visible, c.enabled));
        }
    }

    [Fact]
    public void ObservadorMiraLaCamaraEnUnEje()
    {
        var mira = O("Observador").GetComponent<LookAtOneAxis>();
        mira.gameObject.SetActive(true);
        // Positions are taken before the frame: Observador at (10, 5, 0) and the camera at (40,
        // 30, -150).
        Vector3 o = mira.transform.position, c = O("ARCamera").transform.position;
        PlayerLoop.RunFrame();
        // With y locked, the expected direction is (30, 0, -150).
        Apunta(new Vector3(c.x - o.x, 0, c.z - o.z), "Observador");
        (mira.x, mira.y) = (true, false);
        PlayerLoop.RunFrame();
        // With x locked, the expected direction is (0, 25, -150).
        Apunta(new Vector3(0, c.y - o.y, c.z - o.z), "Observador");
        (mira.x, mira.z) = (false, true);
        PlayerLoop.RunFrame();
        // With z locked, the expected direction is (30, 25, 0).
        Apunta(new Vector3(c.x - o.x, c.y - o.y, 0), "Observador");
    }

    [Fact]
    public void ApagarYEncenderRA()
    {
        var camara = O("ARCamera").transform;
        var (inicio, pivote) = (camara.position, O("Pivote").transform);
        Paso("Observador ApagarRA");
        // The names come back in the order asked for, not in scene order.
        Assert.Equal("Canvas RA Apagada, Observador", Encendidos("Canvas RA Encendida", "Canvas RA Apagada", "ImageTarget", "Observador"));
        Assert.Same(pivote, camara.parent);
        // The camera is expected at a fixed offset of -113.6 along z from the pivot.
        Assert.Equal(pivote.position + new Vector3(0, 0, -113.6f), camara.position);
        Apunta(pivote.forward, "ARCamera");
        Paso("Observador EncenderRA");
        Assert.Equal("Canvas RA Encendida", Encendidos("Canvas RA Encendida", "Canvas RA Apagada"));
        Assert.Null(O("ARCamera").transform.parent);
        // Switching AR back on is expected to return the camera to its starting world position.
        Assert.Equal(inicio, O("ARCamera").transform.position);
    }

    [Fact]
    public void PanelQueMideElArrastre()
    {
        var rotador = O("Rotador").GetComponent<PanelRotatorio>();
        Paso("mouse 100 50");
        Paso("Rotador Crear");
        Paso("mouse 160 50");
        Paso("Rotador Seguir");
        // A drag from x=100 to x=160 is expected to give a Distancia of 60.
        Assert.Equal(60, rotador.Distancia);
        var copia = O("PrefabRotar(Clone)").transform;
        Assert.Same(O("Area").transform, copia.parent);
        // The clone is expected at the latest mouse position, (160, 50, 0).
        Assert.Equal(new Vector3(160, 50, 0), copia.position);
        Paso("Rotador Destruir");
        Assert.Equal(0, rotador.Distancia);
        // The stub's Destroy removes the clone from its parent, so Buscar no longer finds it.
        Assert.Null(O("PrefabRotar(Clone)"));
    }

    [Fact]
    public void PaginasDelManual()
    {
        Paso("Manual1 Siguiente");
        Assert.Equal("Manual2", Encendidos("Manual1", "Manual2"));
        Paso("Manual2 Anterior");
        Assert.Equal("Manual1", Encendidos("Manual1", "Manual2"));
    }

    [Fact]
    public void MenuLateral()
    {
        var menu = O("MenuLateral");
        menu.SetActive(true);
        // One frame is expected to switch the menu off again while menuapagado is true, as
        // Construir set it.
        PlayerLoop.RunFrame();
        Assert.False(menu.activeSelf);
        Paso("Manual1 Abrir");
        // The menu is expected to stay on only after a further frame has run.
        PlayerLoop.RunFrame();
        Assert.True(menu.activeSelf);
        Paso("Manual1 Cerrar");
        Assert.False(menu.activeSelf);
        Paso("Manual1 Abrir");
        // Setting the flag back and running a frame is expected to close the open menu.
        O("GestordeInformacion").GetComponent<GuardarInfo>().menuapagado = true;
        PlayerLoop.RunFrame();
        Assert.False(menu.activeSelf);
        Paso("Manual1 Abrir");
        Paso("Manual1 Siguiente");
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void Enlace()
    {
        var salida = new System.IO.StringWriter();
        // Captures everything printed, so the stub's OpenURL line can be compared.
        Console.SetOut(salida);
        Paso("Manual1 Enlace");
        // Compares the exact trimmed output, so any other printed line would make this fail.
        Assert.Equal("OpenURL http://desarrollo-inmobiliario.example/perfil.php?Y3Q9MTU3JnNjPTEwNg", salida.ToString().Trim());
    }

    [Fact]
    public void RealidadAumentadaOModelo3D()
    {
        Paso("RA Apagar");
        Assert.Equal("Modelo3D, Boton2", Encendidos("ImageTarget", "Boton1", "Modelo3D", "Boton2"));
        Paso("RA Prender");
        Assert.Equal("ImageTarget, Boton1", Encendidos("ImageTarget", "Boton1", "Modelo3D", "Boton2"));
    }

    [Fact]
    public void EtiquetaMiraLaCamara() =>
        Apunta(O("ARCamera").transform.position - O("Etiqueta").transform.position, "Etiqueta");
}
