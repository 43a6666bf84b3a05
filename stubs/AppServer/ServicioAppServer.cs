// Sustituto del servidor de aplicaciones Kactus: servicio del contrato ServiceReference.IKNmRldedWCF que responde
// con lo que recibe cada llamado y con los datos de su sesión (usuario y empresa), sin base de datos.
using System;
using System.Linq;
using System.ServiceModel;
using AppServerBridge.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServicioAppServer : IAppServerService
    {
        string g_usuario;
        string g_empresa = "";
        int g_salidas;

        /// <summary>
        /// Abre un host del servicio (net.tcp con seguridad de transporte) en la dirección indicada.
        /// </summary>
        public static ServiceHost Abrir(string pStDireccion)
        {
            ServiceHost host = new ServiceHost(typeof(ServicioAppServer));
            host.AddServiceEndpoint(typeof(IAppServerService), new NetTcpBinding(SecurityMode.Transport), pStDireccion);
            host.Open();
            return host;
        }

        /// <summary>
        /// Arma la respuesta de una operación con el usuario y la empresa de la sesión y los datos recibidos.
        /// Una sesión que no ha ingresado recibe un FaultException.
        /// </summary>
        string Respuesta(string pStOperacion, params object[] pArrDatos)
        {
            if (g_usuario == null)
                throw new FaultException("La sesión no ha ingresado: " + pStOperacion);
            return pStOperacion + " " + g_usuario + "@" + g_empresa + ": "
                + string.Join("|", pArrDatos.Select(d => d is object[] ? string.Join(",", (object[])d) : d));
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            pStError = "Usuario o contraseña vacíos";
            if (Convert.ToString(pDataIN[0]) == "" || Convert.ToString(pDataIN[1]) == "")
                return 1;
            g_usuario = Convert.ToString(pDataIN[0]);
            pDataOUT = new object[] { Respuesta("ProgramLogin") };
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Respuesta("AsignaEmpresa");
            g_empresa = Convert.ToString(pDataIN[0]);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = new object[] { Respuesta("Generic", pDataIN) };
            return pDataIN.Length;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = new object[] { Respuesta("EjecutarSQL", pDataIN) };
            pStError = "";
            return 0;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            RecsOut = Params.Length;
            OwnerData = g_empresa;
            return Respuesta("AS_GetRecords", ProviderName, Count, Options, CommandText, Params);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            OwnerData = g_empresa;
            return Respuesta("AS_GetParams", ProviderName);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            OwnerData = g_empresa;
            return Respuesta("AS_RowRequest", ProviderName, Row, RequestType);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            return Respuesta("AS_DataRequest", ProviderName, Data);
        }

        public object AS_GetProviderNames()
        {
            return Respuesta("AS_GetProviderNames");
        }

        /// <summary>
        /// Un Delta vacío cuenta como un error y se responde; sin errores la respuesta es null.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            string respuesta = Respuesta("AS_ApplyUpdates", ProviderName, Delta, MaxErrors);
            ErrorCount = Convert.ToString(Delta) == "" ? 1 : 0;
            OwnerData = g_empresa;
            return ErrorCount == 0 ? null : respuesta;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Params = Respuesta("AS_Execute", ProviderName, CommandText, Params);
            OwnerData = g_empresa;
        }

        public DateTime BuscarFechaServidor()
        {
            Respuesta("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Respuesta("ActualizarSalidas", pStCodProg);
            g_salidas++;
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = new object[] { Respuesta("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua, g_salidas) };
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Respuesta("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }
    }
}
