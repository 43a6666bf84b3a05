/*
 * Checks what KNmRlded does when its server session is lost. Each test logs in, then aborts the
 * host and opens a new one at the same address, whose per-session service knows no user. Using
 * NOMINA gives these tests their own address, so aborting here leaves other tests' hosts alone.
 */
using System.Runtime.InteropServices;
using Xunit;

namespace KNmRldedBD.Tests
{
    /// <summary>
    /// Pruebas de la sesión caída, en el servidor de su propio sistema para no afectar las demás pruebas.
    /// </summary>
    public class SesionCaidaTests : PruebaConServidor
    {
        /// <summary>
        /// The expected message text; the tests put the exception's type name in front of it.
        /// </summary>
        const string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        public SesionCaidaTests() : base("NOMINA")
        {
        }

        /// <summary>
        /// Crea e ingresa KNmRlded y luego tumba su sesión: aborta el host y abre otro en la misma dirección.
        /// </summary>
        KNmRlded Caida(string pStClave = "clave")
        {
            KNmRlded servidor = Ingresar(pStClave);
            // Aborting drops the logged-in session, and the host opened next starts without one.
            host.Abort();
            AbrirServidor();
            return servidor;
        }

        [Fact]
        public void RecuperaLaSesionCaida()
        {
            object parametros = "P1", ownerData = "", dataOut;
            int numero;
            string txtError;
            // The reply still shows juan, so the call went through after a new login on the new
            // host.
            Assert.Equal("AS_GetRecords juan@: NmRlded|-1|0|SELECT|P1", Caida().AS_GetRecords("NmRlded", -1, out numero, 0, "SELECT", ref parametros, ref ownerData));
            Assert.Equal("AS_ApplyUpdates juan@: NmRlded||0", Caida().AS_ApplyUpdates("NmRlded", "", 0, out numero, ref ownerData));
            Assert.Equal(0, Caida().EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out txtError));
            Assert.Equal(new object[] { "EjecutarSQL juan@: SELECT 1" }, dataOut);
        }

        [Fact]
        public void SinRecuperacionLevantaLaCOMExceptionDeSuCatch()
        {
            object dataOut;
            // Without recovery, the lost session comes back as this COMException text.
            Assert.Equal("System.TimeoutException" + Message, Assert.Throws<COMException>(() => Caida().Generic(new object[] { "P" }, out dataOut)).Message);
            Assert.Equal("System.TimeoutException" + Message, Assert.Throws<COMException>(() => Caida().AS_GetProviderNames()).Message);
            // For BuscarFechaServidor, two spaces separate the type name from the message.
            Assert.Equal("System.TimeoutException  " + Message, Assert.Throws<COMException>(() => Caida().BuscarFechaServidor()).Message);
        }

        [Fact]
        public void RechazaElIngresoDeLaRecuperacion()
        {
            object parametros = "P1", ownerData = "";
            int registros;
            // When the login made during recovery uses an empty password, the server's rejection
            // text becomes the exception message.
            Assert.Equal("Usuario o contraseña vacíos", Assert.Throws<COMException>(() => Caida("").AS_GetRecords("NmRlded", -1, out registros, 0, "SELECT", ref parametros, ref ownerData)).Message);
        }
    }
}
