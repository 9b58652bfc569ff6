/*
 * Keeps named lists in an Access .mdb file in a bd folder beside the assembly, all through one
 * shared ODBC connection. A "registros" table holds an Id and a title for each list, and each
 * list's rows live in their own table named "a" plus that Id. Callers open the connection with
 * AbrirConexion, then run the other methods, then call CerrarConexion. None of the other methods
 * opens the connection itself. CrearRegistro returns the Id that AddRegistro, ObtenerRegistros and
 * BorrarRegistro take to reach the list's table. Field names pass through trataCampo both when a
 * table is created and when rows are inserted, so the column names match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Odbc;
using Entidades;
using System.IO;
using System.Reflection;

namespace Datos
{
    public class local
    {
        //Declaración del Objeto para la Conexión.
        OdbcConnection connection;

        #region Metodos D.A.O
        public local()
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            dir = dir.Replace(@"file:\", "");
            connection = new OdbcConnection(@"Driver={Microsoft Access Driver (*.mdb)};Dbq=" + dir + @"\bd\bd.mdb;Uid=;Pwd=;");
        }

        /// <summary>
        /// Abre la conexión con la base de datos del sistema.
        /// </summary>
        public void AbrirConexion()
        {
            try
            {
                // On failure the error is logged and swallowed, so callers carry on with a closed
                // connection and their later commands throw.
                connection.Open();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                string error = e.Message + " - " + connection.DataSource;
                // The file path is relative, so error_log.txt lands in the current working
                // directory, and each error is appended.
                StreamWriter sw = new StreamWriter("error_log.txt", true);
                sw.WriteLine(error);
                sw.Close();
            }
        }
        /// <summary>
        /// Cierra la conexión con la base de datos del sistema.
        /// </summary>
        public void CerrarConexion()
        {
            connection.Close();
        }
        /// <summary>
        /// Crea el registro dentro de la tabla "registros" y 
        /// crea la tabla correspondiente al registro.
        /// </summary>
        /// <param name="titulo">Título del registro.</param>
        /// <param name="campos">Campos del registro.</param>
        public int CrearRegistro(string titulo, string[] campos)
        {
            int id = 0;
            try
            {
                OdbcCommand max = connection.CreateCommand();
                // Only the first row is read, which is the highest Id. For example, Ids 1, 2 and 5
                // give 6, and an empty table gives 1.
                max.CommandText = "SELECT Id, Registro FROM registros ORDER BY Id DESC;";
                OdbcDataReader resultadoMax = max.ExecuteReader();
                if (resultadoMax.Read())
                {
                    id = resultadoMax.GetInt32(0) + 1;
                }
                else
                {
                    id = 1;
                }
                resultadoMax.Close();

                // ODBC binds "?" markers by position, so the parameter name is ignored. A null
                // title is stored as an empty string.
                OdbcCommand command = new OdbcCommand("INSERT INTO registros (Id, Registro) VALUES (" + id + ", ?)", connection);
                command.Parameters.AddWithValue("@registro", titulo ?? "");
                command.ExecuteNonQuery();

                //Creamos la tabla movil.
                string sql = "CREATE TABLE a" + id + " (ID Counter Primary Key ";
                for (int i = 0; i < campos.Length; i++)
                {
                    sql += ", `" + trataCampo(campos[i]) + "` Text(255) ";
                }
                sql += ")";
                OdbcCommand movil = new OdbcCommand(sql, connection);
                movil.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On any failure the method returns 0. If the insert or CREATE TABLE fails, the
                // registros row of the new Id is deleted, so no list is left without its table.
                Console.WriteLine(ex.Message);
                string error = ex.Message + " - " + connection.DataSource;
                StreamWriter sw = new StreamWriter("error_log.txt", true);
                sw.WriteLine(error);
                sw.Close();
                if (id > 0)
                {
                    OdbcCommand borrar = new OdbcCommand("DELETE FROM registros WHERE Id = ?", connection);
                    borrar.Parameters.AddWithValue("@id", id);
                    borrar.ExecuteNonQuery();
                    id = 0;
                }
            }
            return id;
        }
        public void AddRegistro(int id, string[] campos, string[] valores)
        {
            try
            {
                // A row is written only when a field named movil, in any case, has a non-empty
                // value. If it has none, nothing is inserted. A null value at the movil position
                // throws, and the error is logged.
                bool insert = false;
                for (int i = 0; i < campos.Length; i++)
                {
                    if (campos[i].ToLower().Equals("movil"))
                    {
                        if (!valores[i].Equals(""))
                            insert = true;
                    }
                }
                if (insert)
                {
                    // Construimos la cadena de campos.
                    string sql = "INSERT INTO a" + id + " (";
                    // Columns and placeholders are built in separate loops, so campos and valores
                    // must pair by position and have the same length, or the insert fails and is
                    // logged.
                    for (int i = 0; i < campos.Length; i++)
                    {
                        if (i > 0)
                            sql += ", ";
                        sql += "`" + trataCampo(campos[i]) + "`";
                    }
                    // Construimos la cadena de valores.
                    sql += ") VALUES (";
                    for (int i = 0; i < valores.Length; i++)
                    {
                        if (i > 0)
                            sql += ", ";
                        sql += "?";
                    }
                    sql += ");";
                    OdbcCommand command = new OdbcCommand(sql, connection);
                    // Parameters are added in placeholder order because ODBC binds by position.
                    // Null values are stored as empty strings.
                    for (int i = 0; i < valores.Length; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, valores[i] ?? "");
                    }
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                string error = ex.Message + " - " + connection.DataSource;
                StreamWriter sw = new StreamWriter("error_log.txt", true);
                sw.WriteLine(error);
                sw.Close();
            }
        }
        /// <summary>
        /// Obtiene un arreglo de las entidades grupo que están
        /// relacionadas con los grupos del tipo local.
        /// </summary>
        public grupo[] ObtenerGrupos()
        {
            List<grupo> grupos = new List<grupo>();
            OdbcCommand command = connection.CreateCommand();
            command.CommandText = "SELECT Id, Registro FROM registros ORDER BY Id ASC;";
            OdbcDataReader resultado = command.ExecuteReader();
            while (resultado.Read())
            {
                int id = resultado.GetInt32(0);
                string registro = resultado.GetString(1) + " (local)";
                // Each list's row count is queried separately. If a list's table is missing, that
                // list is left out and the error reaches only the console.
                try
                {
                    OdbcCommand count = connection.CreateCommand();
                    count.CommandText = "SELECT Count(Id) FROM a" + id + ";";
                    int registros = int.Parse(count.ExecuteScalar().ToString());
                    grupos.Add(new grupo(id, registro, registros, true));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            resultado.Close();
            return grupos.ToArray();
        }
        public string[] ObtenerRegistros(int id)
        {
            List<string> registros = new List<string>();

            OdbcCommand command = connection.CreateCommand();
            command.CommandText = "SELECT * FROM a" + id + ";";
            OdbcDataReader resultado = command.ExecuteReader();

            // The movil column index is found once, from the first row, and the name match is
            // case-sensitive. This works because trataCampo lowercases names. If no such column
            // exists, the index stays -1 and GetString throws to the caller. An empty table
            // returns an empty array. The reader is closed either way.
            int indiceMovil = -1;
            try
            {
                while (resultado.Read())
                {
                    if (indiceMovil < 0)
                    {
                        for (int i = 0; i < resultado.FieldCount; i++)
                        {
                            if (resultado.GetName(i).Equals("movil"))
                            {
                                indiceMovil = i;
                            }
                        }
                    }
                    registros.Add(resultado.GetString(indiceMovil));
                }
            }
            finally
            {
                resultado.Close();
            }
            return registros.ToArray();
        }

        public void BorrarRegistro(int id)
        {
            try
            {
                // The table is dropped before the registros row is deleted. If the drop fails, the
                // row stays too, and the error goes only to the console.
                OdbcCommand dropTable = connection.CreateCommand();
                dropTable.CommandText = "DROP TABLE a" + id + ";";
                dropTable.ExecuteNonQuery();

                OdbcCommand deleteRegistro = connection.CreateCommand();
                deleteRegistro.CommandText = "DELETE FROM registros WHERE id = " + id + ";";
                deleteRegistro.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// For example, "Tel Movil" becomes "tel_movil". Replacing backticks keeps a name from
        /// ending the backtick quoting it is placed in.
        /// </summary>
        public string trataCampo(string campo)
        {
            campo = campo.Replace(" ", "_");
            campo = campo.Replace("`", "_");
            campo = campo.ToLower();
            return campo;
        }
        #endregion
    }
}
