/*
 * Builds a small scene of GameObjects, runs one frame and prints the object tree, then reads
 * commands from standard input until it ends. Each command line is carried out by Ejecutar, then
 * another frame runs and the tree is printed again after a "--" line. Construir adds the
 * components and links the objects to each other. Buscar, Ejecutar and Imprimir all read the
 * active scene, so Cargar must run before any of them. The tests call Cargar, Buscar and Ejecutar
 * in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

//Hace la parte de Unity: construye la escena, corre los frames y pasa la entrada a los scripts
public static class Ejemplo
{
    /// <summary>
    /// The same name is the key under which Construir is registered and the name passed to
    /// LoadScene.
    /// </summary>
    public const string Escena = "Principal";

    public static void Main()
    {
        // The first frame runs Start on every script that can run, before the scene is printed for
        // the first time.
        Cargar();
        PlayerLoop.RunFrame();
        Imprimir();
        string linea;
        // ReadLine gives null once input ends, which stops the loop.
        while ((linea = Console.ReadLine()) != null)
        {
            // A line that is not understood is echoed with a "? " prefix and still followed by a
            // frame.
            if (!Ejecutar(linea))
            {
                Console.WriteLine("? " + linea);
            }
            PlayerLoop.RunFrame();
            Console.WriteLine("--");
            Imprimir();
        }
    }

    //Registra la escena y la carga
    public static void Cargar()
    {
        // The builder must be registered first, because the shown LoadScene looks it up by name
        // and calls it.
        SceneManager.builders[Escena] = Construir;
        SceneManager.LoadScene(Escena);
    }

    //Crea un objeto con su estado, su padre y su posicion
    static GameObject Crear(string nombre, bool activo = true, GameObject padre = null, float x = 0, float y = 0, float z = 0)
    {
        var objeto = new GameObject(nombre);
        // A null padre leaves the object at the root of the scene.
        objeto.transform.parent = padre?.transform;
        // This is set after parenting, so the coordinates are relative to padre. For example,
        // Jardin ends up at x=5 from ImageTarget.
        objeto.transform.localPosition = new Vector3(x, y, z);
        // Objects created with activo false still exist and can be found by Buscar, but scripts on
        // them don't run.
        objeto.SetActive(activo);
        return objeto;
    }

    //Construye la escena, como la guarda el editor
    static void Construir()
    {
        // The camera is the only object placed at world (40, 30, -150), which the look-at tests
        // measure against.
        Crear("ARCamera", true, null, 40, 30, -150);
        var marcador = Crear("ImageTarget");
        marcador.AddComponent<TrackableBehaviour>();
        marcador.AddComponent<DefaultTrackableEventHandler>();
        var casa = Crear("Casa", true, marcador);
        casa.AddComponent<Renderer>();
        casa.AddComponent<Collider>();
        // Jardin starts inactive, but its Renderer is enabled.
        Crear("Jardin", false, marcador, 5).AddComponent<Renderer>();
        var etiqueta = Crear("Etiqueta", true, marcador, 0, 10);
        etiqueta.AddComponent<Canvas>();
        etiqueta.AddComponent<SeguirCamara>();

        Crear("Pivote");
        // AddComponent returns the component, so its fields are set straight away.
        var observador = Crear("Observador", true, null, 10, 5).AddComponent<LookAtOneAxis>();
        observador.y = true;
        observador.Seguir = true;
        Crear("Canvas RA Encendida").AddComponent<Canvas>();
        Crear("Canvas RA Apagada").AddComponent<Canvas>();
        // menuapagado starts true.
        Crear("GestordeInformacion").AddComponent<GuardarInfo>().menuapagado = true;

        //Los manuales navegan entre si y comparten el menu lateral
        var menu = Crear("MenuLateral", false);
        var manual1 = Crear("Manual1").AddComponent<PanelesMenu>();
        var manual2 = Crear("Manual2", false).AddComponent<PanelesMenu>();
        // With only two pages, each page's next and previous both point to the other page.
        manual1.siguiente = manual1.anterior = manual2.gameObject;
        manual2.siguiente = manual2.anterior = manual1.gameObject;
        // Both pages hold the same MenuLateral object.
        manual1.panel = manual2.panel = menu;

        var ra = Crear("RA").AddComponent<RealidadAumentada>();
        ra.ImageTarget = marcador;
        ra.Modelo3D = Crear("Modelo3D", false);
        ra.Boton1 = Crear("Boton1");
        // Modelo3D and Boton2 start inactive, Boton1 active.
        ra.Boton2 = Crear("Boton2", false);

        var rotador = Crear("Rotador").AddComponent<PanelRotatorio>();
        rotador.Area = Crear("Area");
        rotador.PrefabRotar = Crear("PrefabRotar");
    }

    //Busca un objeto por su nombre, aunque este apagado
    public static GameObject Buscar(string nombre) => SceneManager.GetActiveScene().GetRootGameObjects()
        .SelectMany(g => g.transform.GetComponentsInChildren<Transform>(true))
        .Select(t => t.gameObject).FirstOrDefault(g => g.name == nombre);

    //Lleva a cabo una linea de la entrada; falso si no se puede
    public static bool Ejecutar(string linea)
    {
        // RemoveEmptyEntries collapses repeated spaces. A blank line gives zero parts, so it falls
        // through to return true and only runs a frame.
        var partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (partes.Length == 2 && partes[0] == "track")
            {
                //La camara informa lo que ve del marcador
                var estado = Enum.GetValues<TrackableBehaviour.Status>().First(e => e.ToString() == partes[1]);
                // ReportStatus passes the previous and new status to each handler registered on
                // the TrackableBehaviour.
                Buscar("ImageTarget").GetComponent<TrackableBehaviour>().ReportStatus(estado);
            }
            else if (partes.Length == 3 && partes[0] == "mouse")
            {
                // A number that float.Parse rejects throws, and the line counts as not understood.
                Input.mousePosition = new Vector3(float.Parse(partes[1]), float.Parse(partes[2]), 0);
            }
            else if (partes.Length == 2)
            {
                //Un boton llama al metodo en el script del objeto que lo tiene
                var script = Buscar(partes[0]).GetComponents<MonoBehaviour>().First(s => s.GetType().GetMethod(partes[1]) != null);
                // Invoke passes no arguments, so a method that needs parameters throws outside the
                // invoked code and also gives false.
                script.GetType().GetMethod(partes[1]).Invoke(script, null);
            }
            else if (partes.Length != 0)
            {
                // Any other word count, such as four words, is rejected.
                return false;
            }
            return true;
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the invoked method is printed, but the line still counts
            // as done, so no "?" echo follows.
            Console.WriteLine(e.InnerException);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    //Imprime cada objeto en una linea, sus hijos debajo
    static void Imprimir(IEnumerable<Transform> objetos = null, string sangria = "")
    {
        // Without objetos, printing starts at the scene roots.
        foreach (var objeto in objetos ?? SceneManager.GetActiveScene().GetRootGameObjects().Select(g => g.transform))
        {
            // For each Behaviour, the line shows its type name, ":off" when disabled, and the
            // public bool or float fields declared on that exact type. For example, "GuardarInfo
            // menuapagado=True". Transform is not a Behaviour, so it is not listed.
            var partes = objeto.gameObject.GetComponents<Behaviour>().Select(c => c.GetType().Name + (c.enabled ? "" : ":off")
                + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(f => f.FieldType == typeof(bool) || f.FieldType == typeof(float)).Select(f => " " + f.Name + "=" + f.GetValue(c))));
            // An object whose own activeSelf is false is marked " (off)". Its position and forward
            // are world values.
            Console.WriteLine(sangria + string.Join(" ", new[] { objeto.name + (objeto.gameObject.activeSelf ? "" : " (off)"),
                objeto.position.ToString(), "fwd", objeto.forward.ToString() }.Concat(partes)));
            // Children are printed recursively, indented two more spaces per level.
            Imprimir(Enumerable.Range(0, objeto.childCount).Select(objeto.GetChild), sangria + "  ");
        }
    }
}
