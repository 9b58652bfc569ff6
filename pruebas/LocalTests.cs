/*
 * Checks Datos.local against the bd.mdb that is copied next to the test assembly. Each test
 * instance saves the file's bytes and opens a connection. When the test ends, it closes the
 * connection, writes the saved bytes back and deletes error_log.txt. Between those two steps the
 * tests cover several things: id numbering, that only rows with a mobile are written, how lists
 * are counted, shown and ordered, deleting a list with its table, and the column-name rewriting.
 */
using System;
using System.IO;
using System.Linq;
using System.Data.Odbc;
using Datos;
using Entidades;
using Xunit;

// Todas las pruebas comparten bd/bd.mdb, así que corren de una en una.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pruebas
{
    /// <summary>
    /// Pruebas de Datos.local sobre el bd/bd.mdb copiado junto al ensamblado. Cada prueba abre la
    /// conexión y, al terminar, deja el archivo de datos como estaba y borra error_log.txt.
    /// </summary>
    public class LocalTests : IDisposable
    {
        static readonly string archivo = Path.Combine(AppContext.BaseDirectory, "bd", "bd.mdb");
        /// <summary>
        /// The field initializer runs before the constructor opens the connection, so Dispose can
        /// restore any change, even the file deletion in the missing-file test.
        /// </summary>
        readonly byte[] original = File.ReadAllBytes(archivo);
        readonly local bd = new local();
        readonly string[] campos = { "Nombre", "Movil" };

        public LocalTests()
        {
            bd.AbrirConexion();
        }

        public void Dispose()
        {
            bd.CerrarConexion();
            File.WriteAllBytes(archivo, original);
            // The relative path resolves against the current directory. File.Delete does nothing
            // when the file is missing.
            File.Delete("error_log.txt");
        }

        [Fact]
        public void AbrirConexion_YCerrarConexion()
        {
            // The starting file has no lists, and the id test relies on that when it expects its
            // first id to be 1.
            Assert.Empty(bd.ObtenerGrupos());
            bd.CerrarConexion();
            Assert.Throws<InvalidOperationException>(() => bd.ObtenerGrupos());
        }

        [Fact]
        public void AbrirConexion_SinArchivo_AnadeElMensajeAErrorLog()
        {
            // With the file gone, AbrirConexion must not throw. It must print a message and add
            // one line to error_log.txt after the existing "previo" line.
            File.Delete(archivo);
            File.WriteAllText("error_log.txt", "previo\n");
            StringWriter consola = new StringWriter();
            TextWriter salida = Console.Out;
            // Console output is redirected to capture the message, and the finally block restores
            // the real console even if the call throws.
            Console.SetOut(consola);
            try
            {
                new local().AbrirConexion();
            }
            finally
            {
                Console.SetOut(salida);
            }
            string[] lineas = File.ReadAllLines("error_log.txt");
            Assert.Equal(2, lineas.Length);
            Assert.Equal("previo", lineas[0]);
            Assert.NotEqual("", consola.ToString().Trim());
            // The log line has to begin with the printed message followed by " - ".
            Assert.StartsWith(consola.ToString().Trim() + " - ", lineas[1]);
        }

        [Fact]
        public void CrearRegistro_DaElMayorIdMasUno_YTrataLosCampos()
        {
            string[] telefonos = { "Tel Casa", "Movil" };
            Assert.Equal(1, bd.CrearRegistro("Uno", telefonos));
            Assert.Equal(2, bd.CrearRegistro("Dos", telefonos));
            // Deleting id 1 leaves 2 as the highest id, so the next list gets 3 and the freed id
            // is not reused.
            bd.BorrarRegistro(1);
            Assert.Equal(3, bd.CrearRegistro("Tres", telefonos));
            // Dos campos con el mismo nombre: CREATE TABLE falla, da 0 y no deja su fila en registros.
            Assert.Equal(0, bd.CrearRegistro("Rota", new string[] { "movil", "Movil" }));
            // The failed create left no row, so the highest id is still 3 and the next list gets
            // 4.
            Assert.Equal(4, bd.CrearRegistro("Cuatro", telefonos));

            bd.AddRegistro(3, telefonos, new string[] { "910000000", "600000000" });
            // Only the Movil column comes back, so the "Tel Casa" value is not returned.
            Assert.Equal(new string[] { "600000000" }, bd.ObtenerRegistros(3));
        }

        [Fact]
        public void AddRegistro_SoloEscribeFilasConMovil()
        {
            int id = bd.CrearRegistro("Clientes", campos);
            bd.AddRegistro(id, campos, new string[] { "Ana", "" });
            // "MOVIL" still counts as the mobile column, so the column name is matched without
            // regard to case.
            bd.AddRegistro(id, new string[] { "Nombre", "MOVIL" }, new string[] { "Eva", "600111222" });
            // With no Movil column, the row is not written at all.
            bd.AddRegistro(id, new string[] { "Nombre", "Fijo" }, new string[] { "Luis", "910000000" });
            Assert.Equal(new string[] { "600111222" }, bd.ObtenerRegistros(id));
        }

        [Fact]
        public void ObtenerGrupos_NombreYCuenta_SinLasListasSinTabla()
        {
            int clientes = bd.CrearRegistro("Clientes", campos);
            bd.AddRegistro(clientes, campos, new string[] { "Ana", "600111222" });
            bd.AddRegistro(clientes, campos, new string[] { "Eva", "600333444" });
            int vacia = bd.CrearRegistro("Vacia", campos);
            // Una fila de registros sin su tabla queda fuera.
            OdbcConnection otra = new OdbcConnection("Driver={Microsoft Access Driver (*.mdb)};Dbq=" + archivo);
            otra.Open();
            new OdbcCommand("INSERT INTO registros (Id, Registro) VALUES (9, 'Rota')", otra).ExecuteNonQuery();
            otra.Close();

            grupo[] grupos = bd.ObtenerGrupos();
            Assert.Equal(new int[] { clientes, vacia }, grupos.Select(g => g.getId()));
            // Each grupo is shown as its name, " (local) - " and its row count. An empty list
            // shows 0.
            Assert.Equal(new string[] { "Clientes (local) - 2", "Vacia (local) - 0" }, grupos.Select(g => g.ToString()));
            Assert.All(grupos, g => Assert.True(g.getLocal()));
        }

        [Fact]
        public void ObtenerRegistros_DevuelveLosMovilesEnOrden()
        {
            int id = bd.CrearRegistro("Clientes", campos);
            Assert.Empty(bd.ObtenerRegistros(id));
            bd.AddRegistro(id, campos, new string[] { "Eva", "3" });
            bd.AddRegistro(id, campos, new string[] { "Ana", "1" });
            bd.AddRegistro(id, campos, new string[] { "Luis", "2" });
            // Numbers come back in insertion order, not sorted.
            Assert.Equal(new string[] { "3", "1", "2" }, bd.ObtenerRegistros(id));
        }

        [Fact]
        public void BorrarRegistro_QuitaLaListaYSuTabla()
        {
            int clientes = bd.CrearRegistro("Clientes", campos);
            int otra = bd.CrearRegistro("Otra", campos);
            bd.BorrarRegistro(clientes);
            Assert.Equal(new int[] { otra }, bd.ObtenerGrupos().Select(g => g.getId()));
            // The table was dropped along with the list, so querying it raises OdbcException.
            Assert.Throws<OdbcException>(() => bd.ObtenerRegistros(clientes));
        }

        [Fact]
        public void TrataCampo_CambiaEspaciosYAcentosGravesPorGuionBajoYPasaAMinusculas()
        {
            // "Tel Movil `Casa" becomes "tel_movil__casa": each space and the backtick turn into
            // underscores and then everything is lowercased.
            Assert.Equal("tel_movil__casa", bd.trataCampo("Tel Movil `Casa"));
        }

        [Fact]
        public void Pais_MuestraSuNombre()
        {
            // ToString returns the second constructor argument, the country name.
            Assert.Equal("España", new pais("ES", "España").ToString());
        }
    }
}
