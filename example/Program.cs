/*
 * Runs each operation of KNmRlded once against the server of system KACTUS and database KACTUSDB,
 * and prints every result to the console. The user and password come from the first two arguments;
 * with fewer than two, indexing args throws an IndexOutOfRangeException, which the catch does not
 * handle. ProgramLogin goes first, and a result of 1 ends the run, so the other calls only follow
 * a login. A COMException from any call skips the rest and prints its message, and the using block
 * disposes the object in every case.
 */
using System;
using System.Runtime.InteropServices;
using KNmRldedBD;

namespace Example
{
    /// <summary>
    /// Ejemplo que hace lo que hace el cliente Delphi: ingresa, asigna la empresa y llama cada operación una vez.
    /// Uso: Example.exe usuario contraseña
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            using (KNmRlded servidor = new KNmRlded())
            {
                try
                {
                    servidor.Set_Appserver("KACTUS", "KACTUSDB");
                    // ownerData and parametros are passed by ref to several calls below, so each
                    // call sees what the one before left in them.
                    object dataOut, ownerData = "", parametros = "P1";
                    string txtError;
                    int resultado = servidor.ProgramLogin(new object[] { args[0], args[1] }, out dataOut, out txtError);
                    Console.WriteLine("ProgramLogin: " + resultado + " " + Texto(dataOut) + txtError);
                    // 1 is the failure result: the tests get it for an empty user or password and
                    // for a server that cannot be reached, with the reason in txtError.
                    if (resultado == 1)
                        return;
                    servidor.AsignaEmpresa(new object[] { "01" });
                    Console.WriteLine("Generic: " + servidor.Generic(new object[] { "PROCESO", "1" }, out dataOut) + " " + Texto(dataOut));
                    Console.WriteLine("EjecutarSQL: " + servidor.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out txtError) + " " + Texto(dataOut) + txtError);
                    Console.WriteLine("BuscarFechaServidor: " + servidor.BuscarFechaServidor());
                    servidor.ActualizarSalidas("NMRLDED");
                    Console.WriteLine("ActualizarSalidas: hecho");
                    servidor.BuscarPathProgramaArreglo(new object[] { "NMRLDED" }, "P", "A", "ADMIN", out dataOut);
                    Console.WriteLine("BuscarPathProgramaArreglo: " + Texto(dataOut));
                    Console.WriteLine("GenerarRMT: " + servidor.GenerarRMT(new object[] { "NMRLDED", "RMT" }));
                    int registros, errores;
                    // The call is evaluated before registros in this concatenation, so the printed
                    // count is the one the call just filled in.
                    Console.WriteLine("AS_GetRecords: " + servidor.AS_GetRecords("NmRlded", -1, out registros, 0, "SELECT 1", ref parametros, ref ownerData) + " (" + registros + ")");
                    Console.WriteLine("AS_GetParams: " + servidor.AS_GetParams("NmRlded", ref ownerData));
                    Console.WriteLine("AS_RowRequest: " + servidor.AS_RowRequest("NmRlded", "1", 1, ref ownerData));
                    Console.WriteLine("AS_DataRequest: " + servidor.AS_DataRequest("NmRlded", DBNull.Value));
                    Console.WriteLine("AS_GetProviderNames: " + servidor.AS_GetProviderNames());
                    object actualizacion = servidor.AS_ApplyUpdates("NmRlded", "DELTA", 0, out errores, ref ownerData);
                    // With no errors the result is DBNull, whose text is empty, so it is written
                    // out by name.
                    Console.WriteLine("AS_ApplyUpdates: " + errores + " errores " + (actualizacion is DBNull ? "DBNull" : actualizacion));
                    // The tests expect AS_GetRecords to hand parametros back as an empty string,
                    // so it is set again here before AS_Execute sends it.
                    parametros = "P2";
                    servidor.AS_Execute("NmRlded", "PROCESO", ref parametros, ref ownerData);
                    // AS_Execute replaces parametros with its reply and ownerData with the
                    // session's company, so both are printed after the call.
                    Console.WriteLine("AS_Execute: " + parametros + " " + ownerData);
                }
                catch (COMException exc)
                {
                    Console.WriteLine("COMException: " + exc.Message);
                }
            }
        }

        /// <summary>
        /// Texto de un dato devuelto: los elementos de un arreglo separados por comas.
        /// </summary>
        static string Texto(object pObjDatos)
        {
            // Arrays are joined with commas, so { "a", 2 } gives "a, 2"; anything else goes
            // through Convert.ToString, which gives an empty string for null.
            return pObjDatos is object[] ? string.Join(", ", (object[])pObjDatos) : Convert.ToString(pObjDatos);
        }
    }
}
