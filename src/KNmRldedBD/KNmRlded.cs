using KactusDiscovery;
using System;
using AppServerBridge.ServiceReference;
using System.ServiceModel;
using System.Runtime.InteropServices;
using Midas;

namespace KNmRldedBD
{
    /// <summary>
    /// COM clients register and create this class through the ProgId and class Guid. AutoDual also
    /// exposes the class members through a dual interface, so member order and signatures form part
    /// of the binary contract.
    /// </summary>
    [ProgId("KNmRldedBD.KNmRlded")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C959B697-641C-4EC3-AC44-65B492D36864")]
    [ComVisible(true)]

    public class KNmRlded : IKNmRlded, IAppServer, IDisposable
    {
        /// <summary>
        /// Appended to the exception type name when a timeout or communication failure is not
        /// retried. The caller sees this text instead of the original message.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Channel to the session-based service, replaced on every Set_Appserver. It is null until
        /// the first call, so any earlier service call fails with a null reference that the general
        /// handler turns into a COMException.
        /// </summary>
        IAppServerService com;
        /// <summary>
        /// Last login input, kept so InicializaServer can replay the login on a new channel.
        /// </summary>
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        /// <summary>
        /// Connection values from the last Set_Appserver, reused when the channel is rebuilt.
        /// </summary>
        string g_valueA;
        string g_valueB;

        /// <summary>
        /// COM activation by ProgId needs a public parameterless constructor. No channel exists
        /// until Set_Appserver is called.
        /// </summary>
        public KNmRlded()
        {
        }

        /// <summary>
        /// Metodo para inicializar el canal en caso de Timeout.
        /// </summary>
        private void InicializaServer()
        {
            // Rebuilds the channel from the last Set_Appserver values and logs in again with the
            // last ProgramLogin data. The service contract requires a session, and a new channel
            // starts without one. This relies on an earlier ProgramLogin having stored its input.
            Set_Appserver(g_valueA, g_valueB);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                // A result of 1 means the login failed. That includes the communication and
                // timeout cases, which ProgramLogin turns into 1. The call that triggered the
                // reconnect is then abandoned with the login error text.
                throw new COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Método que crea una insancia de un cliente hacia el servicio con el que se van a realizar los metodos.
        /// </summary>
        /// <param name="valueA">
        /// Sistema Origen (GENERALES,IMAGERIA,KACTUS,NOMINA,RECLUTAMI,SALUD,SYSMAN,WORKFLOW)
        /// </param>
        /// <param name="valueB">
        /// IMPORTANTE: Este valor no lo debe ingresar el usuario final. Este método debe exportarse a COM con el único parámetro de la A
        /// (KDSVPBD,IMAGEDB,KACTUSDB,NOMINADB,RECLTOMIDB,SALUDDB,SYSMANDB,WORKFLOWDB)
        /// </param>
        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;

            // Each call opens a new channel; its arguments are kept above for reconnecting.
            com = new ServiceWrapper<IAppServerService>(valueA, valueB).Channel;
        }

        void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Metodo que actualiza los Delta's.
        /// </summary>
        /// <param name="pStProviderName">
        /// Nombre del Objeto servidor al que hace parte el arreglo de Datos. 
        /// Este método es el complemento del AS_GetRecords
        /// </param> 
        /// <param name="pObjDelta">
        /// Arreglo de cadenas. En este se traen los registros de la consulta.
        /// </param>
        /// <param name="pInMaxErrors">
        /// Cantidad máxima de errores que puede tener un registro antes de abortar el proceso
        /// </param> 
        /// <param name="pInErrorCount">
        /// Cantidad de errores que hubo al realizar la actualización. Este parámetro se retorna una vez finalice el proceso.
        /// </param>
        /// <param name="pObjOwnerData">
        /// Arreglo de Cadenas. Con este arreglo se puede recibir en el cliente datos-globales(globales al proyecto). Son accesados
        /// colocando en la propiedad GetNextRecordSet. Se hace asignandole el parámetro Output OwnerData.
        /// </param>
        /// <returns>
        /// Arreglo de registros actualizado correctamente.
        /// </returns>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object resultado;
            try
            {
                resultado = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                // A null result is returned as DBNull.Value, so the COM caller receives a null
                // variant rather than an empty one.
                return resultado != null ? resultado : DBNull.Value;
            }
            catch (FaultException exc)
            {
                // FaultException derives from CommunicationException, so its handler must stay
                // ahead of that one. Otherwise a fault raised by the service would reconnect and
                // send the same delta a second time.
                throw new COMException(exc.Message);
            }
            catch (CommunicationException)
            {
                // The update is sent once more after reconnecting. Whatever the second call throws
                // leaves this method unwrapped, because sibling catch blocks do not handle
                // exceptions thrown inside a catch.
                InicializaServer();
                resultado = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return resultado != null ? resultado : DBNull.Value;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                resultado = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return resultado != null ? resultado : DBNull.Value;
            }
            catch (Exception e)
            {
                // The type name is joined to the message with no separator.
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Método que ejecuta las consultas SQL y trae el resultado de las mismas
        /// </summary>
        /// <param name="pStProviderName">
        /// Este método se le envía el nombre del objeto servidor al que va(NmRlded)
        /// </param> 
        /// <param name="pInCount">
        /// Parámetro para asignar el numero de registros a regresar de la consulta
        /// </param>
        /// <param name="pInRecsOut">
        /// Parámetro OUT con el cual se retorna la cantidad de registros devueltos en AS_GetRecords.
        /// </param> 
        /// <param name="pInOptions">
        /// Controlado por enumeración GetRecordOptions de Midas.
        /// En este caso se envía como 0 el cual es grRecsnone (Ningún registro puede ser regreso en la consulta).
        /// </param>
        /// <param name="pStCommandText">
        /// Se envía la consulta SQL.
        /// </param>
        /// <param name="pObjParams">
        /// Parámetro IN y OUT de tipo Arreglo de Objetos, con el cual se puede enviar y regresar parámetros a la consulta,
        /// permitiendo pasar por ésta manera, parámetros en la construcción de la consulta.
        /// </param>
        /// <param name="pObjOwnerData">
        /// Arreglo de Cadenas. Con este arreglo se puede recibir en el cliente datos-globales(globales al proyecto). Son accesados
        /// colocando en la propiedad GetNextRecordSet. Se hace asignandole el parámetro Output OwnerData.
        /// </param>
        /// <returns>
        /// Arreglo de registros devueltos en la consulta SQL
        /// </returns>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // COM inputs are shaped to fit the contract: a null text becomes an empty string,
            // DBNull becomes an empty string, and anything not already an object array is wrapped
            // in a one-element array. For example, Params = 7 is sent as { 7 } and DBNull as { ""
            // }.
            CommandText = CommandText == null ? "" : CommandText;
            Params = Params is DBNull ? "" : Params;
            object[] arrParams = (Params is object[] && !(Params is DBNull)) ? (object[])Params : new object[] { Params };

            object resultado;

            try
            {
                resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                // The caller always gets an empty string back in Params; whatever the service
                // writes into arrParams is not copied back. RecsOut and OwnerData do come from the
                // service.
                Params = "";
                return resultado;
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                Params = "";
                return resultado;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                Params = "";
                return resultado;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Método que ejecuta las consultas SQL sin porque no retornan registro (Procedimientos Almacenados)
        /// </summary>
        /// <param name="pStProviderName">
        /// Este método se le envía el nombre del objeto servidor al que va(NmRlded)
        /// </param> 
        /// <param name="pObjData">
        /// Arreglo de cadenas que que se le envian como parametros al proceso.
        /// </param>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            // DBNull stands for no data and is sent as { "" }. Any other value must be an object
            // array, and null is passed on as null. The cast sits outside the try, so a wrong type
            // escapes as an unwrapped InvalidCastException.
            object[] arrCampos;
            if (!(Data is DBNull))
                arrCampos = (object[])Data;
            else
            {
                arrCampos = new object[1];
                arrCampos[0] = "";
            }

            try
            {
                return com.AS_DataRequest(ProviderName, arrCampos);
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException)
            {
                // Only a communication failure reconnects and retries once. A timeout is reported
                // with the inactivity text.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, arrCampos);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Método que lista los nombres de los procedimientos publicos que se pueden consumir.
        /// </summary>
        /// <returns>
        /// Arreglo de cadenas con los métodos publicos.
        /// </returns>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                // Only a communication failure reconnects and retries once; a timeout is reported
                // with the inactivity text.
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Método que trae el arreglo de un objeto
        /// </summary>
        /// <param name="pStProviderName">
        /// Este método se le envía el nombre del objeto servidor al que va(NmRlded)
        /// </param>
        /// <param name="pObjOwnerData">
        /// Arreglo de Cadenas. Con este arreglo se puede recibir en el cliente datos-globales(globales al proyecto). Son accesados
        /// colocando en la propiedad GetNextRecordSet. Se hace asignandole el parámetro Output OwnerData.
        /// </param>
        /// <returns>
        /// Arreglo de objetos
        /// </returns>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Método que permite realizar una celda (acceder a un campo) de una fila específica (número de fila)
        /// </summary>
        /// <param name="pStProviderName">
        /// Este método se le envía el nombre del objeto servidor al que va(NmRlded)
        /// </param>
        /// /// <param name="pObjParams">
        /// Arreglo de objetos donde se envía el número de fila.
        /// </param>
        /// <param name="pInRequestType">
        /// Determina el tipo de consulta la cual se desea realizar, en este caso se envía un 1 para realizar
        /// la celda.
        /// </param>
        /// <param name="pObjOwnerData">
        /// Arreglo de Cadenas. Con este arreglo se puede recibir en el cliente datos-globales(globales al proyecto). Son accesados
        /// colocando en la propiedad GetNextRecordSet. Se hace asignandole el parámetro Output OwnerData.
        /// </param>
        /// <returns>
        /// Arreglo de registros devueltos con el campo deseado.
        /// </returns>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Método que ejecuta las consultas SQL sin porque no retornan registro (Procedimientos Almacenados)
        /// </summary>
        /// <param name="pStProviderName">
        /// Este método se le envía el nombre del objeto servidor al que va(NmRlded)
        /// </param> 
        /// <param name="pStCommandText">
        /// Se envia el nombre del proceso a ejecutar
        /// </param>
        /// <param name="pObjParams">
        /// Arreglo de cadenas que que se le envian como parametros al proceso.
        /// </param>
        /// <param name="pObjOwnerData">
        /// Arreglo de Cadenas. Con este arreglo se puede recibir en el cliente datos-globales(globales al proyecto). Son accesados
        /// colocando en la propiedad GetNextRecordSet. Se hace asignandole el parámetro Output OwnerData.
        /// </param>
        /// <returns>
        /// No retorna nada por ser procedimiento.
        /// </returns>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                // Neither a communication failure nor a timeout is retried here; both reach the
                // caller as COMException. Params and OwnerData come back as the service set them.
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Metodo que realiza procesos relacionados con el logueo de entrada a la aplicación.
        /// </summary>
        /// <param name="pDataIN">
        /// Parámetro de entrada tipo object[]
        /// </param>
        /// <param name="pDataOUT">
        /// Parámetro de salida tipo object[]
        /// </param>
        /// <param name="pStError">
        /// Parámetro de salida tipo string
        /// </param>
        public int ProgramLogin(
            object p_data_in,
            out object p_data_out,
            out string p_txtError)
        {
            try
            {
                // The raw input is stored before the cast so a later reconnect replays exactly
                // this login. It is stored even if the cast or the call then fails.
                g_data_in = p_data_in;
                // The input must be an object array; anything else ends in the general handler as
                // a COMException.
                object[] pDataIN = (object[])p_data_in;
                object[] pDataOUT;

                int result = com.ProgramLogin(pDataIN, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return result;
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                // Transport failures are returned as result 1, not thrown, with the message in
                // p_txtError and a boxed 0 as output. InicializaServer relies on this to detect a
                // failed reconnect.
                p_data_out = 0;
                p_txtError = exc.Message;
                return 1;
            }
            catch (TimeoutException exc)
            {
                p_data_out = 0;
                p_txtError = exc.Message;
                return 1;
            }
            catch (Exception e)
            {
                throw new COMException(e.Message);
            }
        }

        /// <summary>
        /// Metodo genério que realiza los procesos relacionados con los sistemas.
        /// </summary>
        /// <param name="pDataIN">
        /// Parámetro de entrada tipo object
        /// </param>
        /// <param name="pDataOUT">
        /// Parámetro de salida tipo object
        /// </param>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] pDataInObjs = null;
            // DBNull is sent as { "" }; any other value must be an object array. The cast is
            // outside the try, so a wrong type escapes as an InvalidCastException.
            if (pDataIN is DBNull)
            {
                pDataInObjs = new object[1];
                pDataInObjs[0] = "";
            }
            else
                pDataInObjs = (object[])pDataIN;

            try
            {
                object[] pDataOUTObjs;
                int result = com.Generic(pDataInObjs, out pDataOUTObjs);

                pDataOUT = pDataOUTObjs;
                return result;
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                // Generic never retries; both transport failures become a COMException carrying
                // the inactivity text, so the caller has to reconnect.
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        #region código para la impresion RMPChequesNom
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                // Methods in this region put two spaces between type name and text, and, apart
                // from EjecutarSQL, never retry.
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Método que se encarga de actualizar el numero de salidas de un informe
        /// </summary>
        /// <param name="pPrograma">Programa que realiza el llamado</param>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);

            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The input must be an object array. The cast is inside the try, so a wrong type
                // reaches the caller as a COMException with its type name.
                object[] pDataIN = (object[])pArrPrograma;
                object[] pDataOUTOBJ;

                com.BuscarPathProgramaArreglo(pDataIN, pStParams, pStTipUsua, pStCodUsua,  out pDataOUTOBJ);
                pDataOUT = pDataOUTOBJ;
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] pDataINOBJ = (object[])pDataIN;

                return com.GenerarRMT(pDataINOBJ);
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }


        /// <summary>
        /// Metodo que asigna la información de la empresa en la sesion del WCF.
        /// </summary>
        /// <param name="pDataIN">
        /// Parámetro de entrada tipo object[]
        /// </param>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] pDataINOBJ = (object[])pDataIN;
                com.AsignaEmpresa(pDataINOBJ);
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Metodo que realiza una consulta.
        /// </summary>
        /// <param name="pDataIN">
        /// Parámetro de entrada tipo object[]
        /// </param>
        /// <param name="pDataOUT">
        /// Parámetro de salida tipo object[]
        /// </param>
        /// <param name="pStError">
        /// Parámetro de salida tipo string
        /// </param>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] pDataINOBJ = (object[])pDataIN;
                object[] pDataOUTOBJ;

                int result = com.EjecutarSQL(pDataINOBJ, out pDataOUTOBJ, out pStError);
                pDataOUT = pDataOUTOBJ;
                return result;
            }
            catch (FaultException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (CommunicationException)
            {
                // EjecutarSQL is the only method in this region that reconnects and retries once.
                // A failure on the retry propagates unwrapped.
                InicializaServer();
                // The input is cast again because the array from the try block is out of scope in
                // this handler.
                object[] pDataINOBJ = (object[])pDataIN;
                object[] pDataOUTOBJ;
                int result = com.EjecutarSQL(pDataINOBJ, out pDataOUTOBJ, out pStError);
                pDataOUT = pDataOUTOBJ;
                return result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] pDataINOBJ = (object[])pDataIN;
                object[] pDataOUTOBJ;
                int result = com.EjecutarSQL(pDataINOBJ, out pDataOUTOBJ, out pStError);
                pDataOUT = pDataOUTOBJ;
                return result;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        public void Dispose()
        {
            if (com != null)
            {
                // Closing a faulted channel throws, so a faulted channel is aborted instead.
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
            }
        }
    }
}
