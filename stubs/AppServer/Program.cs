// Sustituto del servidor de aplicaciones Kactus: hospeda ServicioAppServer en la dirección del App.config
// (clave Direccion) hasta que se cierra la entrada estándar.
using System;
using System.Configuration;
using System.ServiceModel;

namespace AppServer
{
    class Program
    {
        static void Main(string[] args)
        {
            string direccion = ConfigurationManager.AppSettings["Direccion"];
            ServiceHost host = ServicioAppServer.Abrir(direccion);
            Console.WriteLine("Servidor de aplicaciones sustituto en " + direccion + " (se detiene al cerrar la entrada estándar)");
            Console.In.ReadToEnd();
            host.Close();
        }
    }
}
