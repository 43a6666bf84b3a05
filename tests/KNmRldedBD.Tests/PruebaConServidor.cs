using System;
using System.Configuration;
using System.ServiceModel;
using AppServer;

namespace KNmRldedBD.Tests
{
    /// <summary>
    /// Base de las pruebas: hospeda el servidor sustituto en la dirección que el App.config de las pruebas da al sistema,
    /// y crea KNmRlded como lo hace el cliente COM.
    /// </summary>
    public abstract class PruebaConServidor : IDisposable
    {
        protected string g_sistema;
        protected ServiceHost host;

        /// <summary>
        /// Each subclass uses its own system, so its host has its own address. xUnit runs test
        /// classes in parallel by default.
        /// </summary>
        protected PruebaConServidor(string pStSistema)
        {
            g_sistema = pStSistema;
            AbrirServidor();
        }

        /// <summary>
        /// Abre el host del servidor sustituto en la dirección del sistema seguida de su base de datos.
        /// </summary>
        protected void AbrirServidor()
        {
            // The address must equal what the client builds from appSettings[system] plus the
            // database name, which is the system followed by DB (KACTUS gives KACTUSDB).
            host = ServicioAppServer.Abrir(ConfigurationManager.AppSettings[g_sistema] + g_sistema + "DB");
        }

        /// <summary>
        /// Crea KNmRlded, le asigna el servidor del sistema e ingresa con el usuario juan y la clave indicada.
        /// </summary>
        protected KNmRlded Ingresar(string pStClave = "clave")
        {
            KNmRlded servidor = new KNmRlded();
            servidor.Set_Appserver(g_sistema, g_sistema + "DB");
            object dataOut;
            string txtError;
            // The login result is ignored, so a rejected password only shows up in later calls.
            servidor.ProgramLogin(new object[] { "juan", pStClave }, out dataOut, out txtError);
            return servidor;
        }

        public void Dispose()
        {
            // Abort closes the host without waiting for open sessions to end.
            host.Abort();
        }
    }
}
