using System.Configuration;
using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Clase que localiza el servidor de aplicaciones de un sistema y abre un canal hacia el servicio de una base de datos.
    /// </summary>
    /// <typeparam name="T">
    /// Contrato del servicio
    /// </typeparam>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// Canal (proxy) hacia el servicio.
        /// </summary>
        public T Channel { get; private set; }

        /// <summary>
        /// Busca la dirección base del sistema en el appSettings del programa que carga la librería y abre el canal
        /// hacia el servicio de la base de datos, que está en esa dirección seguida del nombre de la base de datos.
        /// </summary>
        /// <param name="valueA">
        /// Sistema Origen (GENERALES,IMAGERIA,KACTUS,NOMINA,RECLUTAMI,SALUD,SYSMAN,WORKFLOW)
        /// </param>
        /// <param name="valueB">
        /// Base de datos (KDSVPBD,IMAGEDB,KACTUSDB,NOMINADB,RECLTOMIDB,SALUDDB,SYSMANDB,WORKFLOWDB)
        /// </param>
        public ServiceWrapper(string valueA, string valueB)
        {
            // The setting and the database name are joined with no separator, so the setting must
            // end with one. A missing key leaves only the database name, which is not an absolute
            // URI and makes EndpointAddress throw.
            EndpointAddress direccion = new EndpointAddress(ConfigurationManager.AppSettings[valueA] + valueB);
            // Transport security must match the binding of the hosting server, or the channel
            // cannot open.
            Channel = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), direccion).CreateChannel();
        }
    }
}
