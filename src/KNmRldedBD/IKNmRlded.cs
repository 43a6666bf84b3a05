using System;
using System.Runtime.InteropServices;

namespace KNmRldedBD
{
    /// <summary>
    /// This Guid fixes the interface identity for COM clients. Changing it, or the member order or
    /// signatures, breaks clients bound to the old layout.
    /// </summary>
    [ComVisible(true)]
    [Guid("57C0DC77-0A81-47AB-A117-B53D940E83E0")]
    public interface IKNmRlded
    {
        /// <summary>
        /// Must be called before any other member, because every call goes through the channel it
        /// creates. Both values also serve to rebuild the channel after a timeout.
        /// </summary>
        void Set_Appserver(string valueA, string valueB);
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
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        /// <summary>
        /// Metodo genério que realiza los procesos relacionados con los sistemas.
        /// </summary>
        /// <param name="pDataIN">
        /// Parámetro de entrada tipo object
        /// </param>
        /// <param name="pDataOUT">
        /// Parámetro de salida tipo object
        /// </param>
        int Generic(object pDataIN, out object pDataOUT);

        #region Impresiones
        DateTime BuscarFechaServidor();

        /// <summary>
        /// Método que se encarga de actualizar el numero de salidas de un informe
        /// </summary>
        /// <param name="pPrograma">Programa que realiza el llamado</param>
        void ActualizarSalidas(string pStCodProg);

        /// <summary>
        /// The program argument arrives as a variant and must hold an object array; other values
        /// fail with a COMException.
        /// </summary>
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        /// <summary>
        /// The input must be an object array, as in the other members taking object.
        /// </summary>
        int GenerarRMT(object pDataIN);

        /// <summary>
        /// Metodo que asigna la información de la empresa en la sesion del WCF.
        /// </summary>
        /// <param name="pDataIN">
        /// Parámetro de entrada tipo object[]
        /// </param>
        void AsignaEmpresa(object pDataIN);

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
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        #endregion
    }
}
