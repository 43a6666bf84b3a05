/*
 * Checks that KNmRlded passes each call on to the substitute server and turns its replies and
 * faults into what a COM client gets. The base constructor hosts that server at the KACTUS address
 * followed by KACTUSDB. xUnit builds a new instance for each test and disposes it afterwards, so
 * every test starts with a fresh host and no session. Most tests log in through Ingresar as juan.
 * The expected texts are the substitute's replies: the operation, then user@company, then the
 * arguments joined with bars, with arrays joined by commas.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KNmRldedBD.Tests
{
    public class KNmRldedTests : PruebaConServidor
    {
        /// <summary>
        /// KACTUS is both the address key read from the tests' App.config and, with DB appended,
        /// the database name.
        /// </summary>
        public KNmRldedTests() : base("KACTUS")
        {
        }

        [Fact]
        public void IngresaAlServidorDelSistema()
        {
            using (KNmRlded servidor = new KNmRlded())
            {
                servidor.Set_Appserver("KACTUS", "KACTUSDB");
                object dataOut;
                string txtError;
                // An empty password is turned away with result 1 and the substitute's message.
                Assert.Equal(1, servidor.ProgramLogin(new object[] { "juan", "" }, out dataOut, out txtError));
                Assert.Equal("Usuario o contraseña vacíos", txtError);
                Assert.Equal(0, servidor.ProgramLogin(new object[] { "juan", "clave" }, out dataOut, out txtError));
                // Nothing follows the @ because AsignaEmpresa has not been called yet in this
                // session.
                Assert.Equal(new object[] { "ProgramLogin juan@: " }, dataOut);
                host.Abort();
                // With the host aborted, the login still returns 1 with an error text instead of
                // throwing.
                Assert.Equal(1, servidor.ProgramLogin(new object[] { "juan", "clave" }, out dataOut, out txtError));
                Assert.NotEqual("", txtError);
            }
        }

        [Fact]
        public void AsignaLaEmpresaEnLaSesion()
        {
            using (KNmRlded servidor = Ingresar())
            {
                servidor.AsignaEmpresa(new object[] { "01" });
                object dataOut;
                servidor.Generic(new object[] { "P" }, out dataOut);
                // The company is kept in the server session, so this later reply carries @01.
                Assert.Equal(new object[] { "Generic juan@01: P" }, dataOut);
            }
        }

        [Fact]
        public void EjecutaProcesosYConsultas()
        {
            using (KNmRlded servidor = Ingresar())
            {
                object dataOut;
                string txtError;
                // The substitute returns the number of input items, here 2.
                Assert.Equal(2, servidor.Generic(new object[] { "PROCESO", "1" }, out dataOut));
                Assert.Equal(new object[] { "Generic juan@: PROCESO|1" }, dataOut);
                Assert.Equal(0, servidor.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out txtError));
                Assert.Equal(new object[] { "EjecutarSQL juan@: SELECT 1" }, dataOut);
            }
        }

        [Fact]
        public void LeeAtravesDelProveedor()
        {
            using (KNmRlded servidor = Ingresar())
            {
                servidor.AsignaEmpresa(new object[] { "01" });
                object parametros = new object[] { "P1", "P2" }, ownerData = "";
                int registros;
                Assert.Equal("AS_GetRecords juan@01: NmRlded|-1|0|SELECT|P1,P2", servidor.AS_GetRecords("NmRlded", -1, out registros, 0, "SELECT", ref parametros, ref ownerData));
                // registros is the length of the params array the server received; parametros
                // comes back as an empty string, and ownerData as the session's company.
                Assert.Equal(2, registros);
                Assert.Equal("", parametros);
                Assert.Equal("01", ownerData);
                Assert.Equal("AS_GetParams juan@01: NmRlded", servidor.AS_GetParams("NmRlded", ref ownerData));
                Assert.Equal("AS_RowRequest juan@01: NmRlded|5|1", servidor.AS_RowRequest("NmRlded", "5", 1, ref ownerData));
                Assert.Equal("AS_DataRequest juan@01: NmRlded|D1", servidor.AS_DataRequest("NmRlded", new object[] { "D1" }));
                Assert.Equal("AS_GetProviderNames juan@01: ", servidor.AS_GetProviderNames());
            }
        }

        [Fact]
        public void EscribeAtravesDelProveedor()
        {
            using (KNmRlded servidor = Ingresar())
            {
                servidor.AsignaEmpresa(new object[] { "01" });
                object parametros = "P1", ownerData = "";
                int errores;
                // An empty Delta counts as one error in the substitute, so the reply is returned,
                // showing the empty Delta between two bars.
                Assert.Equal("AS_ApplyUpdates juan@01: NmRlded||3", servidor.AS_ApplyUpdates("NmRlded", "", 3, out errores, ref ownerData));
                Assert.Equal(1, errores);
                Assert.Equal("01", ownerData);
                // Cleared so that the next check proves AS_Execute sets ownerData itself.
                ownerData = "";
                servidor.AS_Execute("NmRlded", "PROCESO", ref parametros, ref ownerData);
                Assert.Equal("AS_Execute juan@01: NmRlded|PROCESO|P1", parametros);
                Assert.Equal("01", ownerData);
            }
        }

        [Fact]
        public void ApoyaLaImpresionDeInformes()
        {
            using (KNmRlded servidor = Ingresar())
            {
                Assert.InRange(servidor.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now);
                servidor.ActualizarSalidas("NMRLDED");
                object dataOut;
                servidor.BuscarPathProgramaArreglo(new object[] { "NMRLDED" }, "P", "A", "ADMIN", out dataOut);
                // The trailing 1 is the substitute's count of ActualizarSalidas calls in this
                // session, so that call has to come first.
                Assert.Equal(new object[] { "BuscarPathProgramaArreglo juan@: NMRLDED|P|A|ADMIN|1" }, dataOut);
                Assert.Equal(2, servidor.GenerarRMT(new object[] { "NMRLDED", "RMT" }));
            }
        }

        [Fact]
        public void ConvierteLosArgumentosDelClienteCOM()
        {
            using (KNmRlded servidor = Ingresar())
            {
                object parametros = DBNull.Value, ownerData = "", dataOut;
                int registros;
                // DBNull as params reaches the server as a one-element array with an empty item:
                // registros is 1 and nothing follows the last bar.
                Assert.Equal("AS_GetRecords juan@: NmRlded|-1|0|SELECT|", servidor.AS_GetRecords("NmRlded", -1, out registros, 0, "SELECT", ref parametros, ref ownerData));
                Assert.Equal(1, registros);
                Assert.Equal("", parametros);
                parametros = "P1";
                // A single string is sent as a one-element array.
                Assert.Equal("AS_GetRecords juan@: NmRlded|-1|0|SELECT|P1", servidor.AS_GetRecords("NmRlded", -1, out registros, 0, "SELECT", ref parametros, ref ownerData));
                Assert.Equal("", parametros);
                Assert.Equal("AS_DataRequest juan@: NmRlded|", servidor.AS_DataRequest("NmRlded", DBNull.Value));
                // Generic given DBNull also sends one empty item, so its count is 1.
                Assert.Equal(1, servidor.Generic(DBNull.Value, out dataOut));
                Assert.Equal(new object[] { "Generic juan@: " }, dataOut);
                // The substitute answers null when there are no errors, and the client hands back
                // DBNull.Value.
                Assert.Equal(DBNull.Value, servidor.AS_ApplyUpdates("NmRlded", "DELTA", 0, out registros, ref ownerData));
                Assert.Equal(0, registros);
            }
        }

        [Fact]
        public void ReportaLosErroresDelServidor()
        {
            // There is no login here, so each call meets the substitute's fault, which must
            // surface as a COMException carrying that fault's text.
            using (KNmRlded servidor = new KNmRlded())
            {
                servidor.Set_Appserver("KACTUS", "KACTUSDB");
                object datos = "", ownerData = "";
                int numero;
                string texto;
                Action[] operaciones =
                {
                    () => servidor.AsignaEmpresa(new object[] { "01" }),
                    () => servidor.Generic(new object[] { "P" }, out datos),
                    () => servidor.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out texto),
                    () => servidor.AS_GetRecords("NmRlded", -1, out numero, 0, "SELECT", ref datos, ref ownerData),
                    () => servidor.AS_GetParams("NmRlded", ref ownerData),
                    () => servidor.AS_RowRequest("NmRlded", "5", 1, ref ownerData),
                    () => servidor.AS_DataRequest("NmRlded", DBNull.Value),
                    () => servidor.AS_GetProviderNames(),
                    () => servidor.AS_ApplyUpdates("NmRlded", "DELTA", 0, out numero, ref ownerData),
                    () => servidor.AS_Execute("NmRlded", "PROCESO", ref datos, ref ownerData),
                    () => servidor.BuscarFechaServidor(),
                    () => servidor.ActualizarSalidas("NMRLDED"),
                    () => servidor.BuscarPathProgramaArreglo(new object[] { "NMRLDED" }, "P", "A", "ADMIN", out datos),
                    () => servidor.GenerarRMT(new object[] { "NMRLDED" })
                };
                foreach (Action operacion in operaciones)
                    Assert.StartsWith("La sesión no ha ingresado: ", Assert.Throws<COMException>(operacion).Message);
            }
        }

        [Fact]
        public void LiberaLaConexion()
        {
            KNmRlded servidor = Ingresar();
            servidor.Dispose();
            // After Dispose, a call gives a COMException whose message starts with the exception's
            // type name.
            Assert.StartsWith("System.ObjectDisposedException", Assert.Throws<COMException>(() => servidor.AS_GetProviderNames()).Message);
        }
    }
}
