/*
 * Stores named lists in an Access .mdb file through one ODBC connection. Each list has a row (Id,
 * Registro) in the registros table and its own table named "a" plus that id, which holds a Counter
 * ID and one Text(255) column per field. CrearRegistro creates both the row and the table,
 * AddRegistro appends rows, ObtenerGrupos counts each table's rows, ObtenerRegistros reads the
 * movil column and BorrarRegistro removes both. Callers open the shared connection with
 * AbrirConexion before any other call and close it with CerrarConexion afterwards. Field names
 * pass through trataCampo both when a table is created and when rows are inserted, so the names
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Odbc;
using System.Reflection;
using System.IO;

using Entidades;

namespace Datos
{
    public class local
    {
        /// <summary>
        /// The one connection that every method uses; the constructor builds it but does not open
        /// it.
        /// </summary>
        OdbcConnection connection;

        public local()
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            dir = dir.Replace("file:\\", "");
            // The database is expected at <assembly folder>\bd\bd.mdb, with an empty user and
            // password.
            connection = new OdbcConnection("Driver={Microsoft Access Driver (*.mdb)};Dbq=" + dir + "\\bd\\bd.mdb;Uid=;Pwd=;");
        }

        public void AbrirConexion()
        {
            try
            {
                // On failure the message goes to the console and is appended to error_log.txt in
                // the current working directory; the connection stays closed, so later calls fail
                // on it.
                connection.Open();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                string t = e.Message + " - " + connection.DataSource;
                StreamWriter f = new StreamWriter("error_log.txt", true);
                f.WriteLine(t);
                f.Close();
            }
        }

        public void CerrarConexion() { connection.Close(); }

        //Crear: Registro y Tabla Asociada
        public int CrearRegistro(string titulo, string[] campos)
        {
            int idTabla = 0;
            try
            {
                //Comprueba Cual ha sido la ultima Tabla creada
                OdbcCommand cmd = connection.CreateCommand();
                // Only the first row of the descending order is read, so the new id is the highest
                // existing Id plus one: ids 1, 2, 5 give 6, and an empty table gives 1.
                cmd.CommandText = "SELECT Id, Registro FROM registros ORDER BY Id DESC;";
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    idTabla = reader.GetInt32(0) + 1;
                else
                    idTabla = 1;
                reader.Close();

                //Crea nuevo Registro
                OdbcCommand cmdR = new OdbcCommand("INSERT INTO registros (Id, Registro) VALUES (" + idTabla + ", ?)", connection);
                cmdR.Parameters.AddWithValue("@titulo", titulo ?? "");
                cmdR.ExecuteNonQuery();

                //Crea  Tabla Nueva
                string query = "CREATE TABLE a" + idTabla + " (ID Counter Primary Key ";
                for (int i=0; i<campos.Length; i++)                
                    query += ", `" + trataCampo(campos[i]) + "` Text(255) ";                
                query += ")";
                OdbcCommand cmdT = new OdbcCommand(query, connection);
                cmdT.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                string t = e.Message + " - " + connection.DataSource;
                StreamWriter f = new StreamWriter("error_log.txt", true);
                f.WriteLine(t);
                f.Close();
                // A later failure deletes the registros row of the new id.
                if (idTabla > 0)
                {
                    OdbcCommand cmdB = new OdbcCommand("DELETE FROM registros WHERE Id = ?", connection);
                    cmdB.Parameters.AddWithValue("@id", idTabla);
                    cmdB.ExecuteNonQuery();
                    idTabla = 0;
                }
            }
            // Returns 0 if any step fails.
            return idTabla;
        }

        public void AddRegistro(int id, string[] campos, string[] valores)
        {
            try
            {
                // A row is written only if some field named movil, in any case, has a non-empty
                // value; otherwise nothing is inserted and no error is logged. valores is read at
                // the same positions as campos.
                bool correcto = false;//Para Evitar registros sin movil asociado
                for (int i = 0; i < campos.Length; i++)
                {
                    if (campos[i].ToLower().Equals("movil") && !valores[i].Equals(""))
                        correcto = true;
                }

                if (correcto)
                {
                    string query = "INSERT INTO a" + id + " (";
                    for (int i = 0; i < campos.Length; i++)
                    {
                        if (i > 0)
                            query += ", ";
                        query += "`" + trataCampo(campos[i]) + "`";
                    }
                    query += ") VALUES (";
                    // The column list comes from campos and the placeholders from valores, so the
                    // insert succeeds only when the two arrays have the same length.
                    for (int i = 0; i < valores.Length; i++)
                    {
                        if (i > 0)
                            query += ", ";
                        query += "?";
                    }
                    query += ");";
                    OdbcCommand cmdT = new OdbcCommand(query, connection);
                    for (int i = 0; i < valores.Length; i++)
                        cmdT.Parameters.AddWithValue("@p" + i, valores[i] ?? "");
                    cmdT.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                string t = e.Message + " - " + connection.DataSource;
                StreamWriter f = new StreamWriter("error_log.txt", true);
                f.WriteLine(t);
                f.Close();
            }
        }


        //Obtener Grupos
        public grupo[] ObtenerGrupos()
        {
            List<grupo> registros = new List<grupo>();
            OdbcCommand cmd = connection.CreateCommand();
            cmd.CommandText = "SELECT Id, Registro FROM registros ORDER BY Id ASC;";
            OdbcDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int idRegistro = reader.GetInt32(0);
                // The " (local)" suffix is added to every name returned.
                string nombreRegistro = reader.GetString(1) + " (local)";
                try
                {
                    OdbcCommand cmdT = connection.CreateCommand();
                    cmdT.CommandText = "SELECT Count(Id) FROM a" + idRegistro + ";";
                    // A list whose table is missing or cannot be counted is skipped by the catch
                    // below, so the result can hold fewer entries than registros has rows.
                    int countT = int.Parse(cmdT.ExecuteScalar().ToString());

                    registros.Add(new grupo(idRegistro, nombreRegistro, countT, true));
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
            reader.Close();
            return registros.ToArray();
        }


        //Obtener Listado
        public string[] ObtenerRegistros(int id)
        {
            List<string> list = new List<string>();
            OdbcCommand cmd = connection.CreateCommand();
            cmd.CommandText = "SELECT * FROM a"+ id + ";";
            OdbcDataReader reader = cmd.ExecuteReader();
            // -1 means the movil column has not been found yet.
            int idMovil = -1;
            try
            {
                while (reader.Read())
                {
                    // The column is found once, on the first row, by exact name "movil", which matches
                    // because trataCampo lowers case. Errors here reach the caller after the reader
                    // is closed.
                    if (idMovil < 0)//Solo la primera vez
                        for (int i = 0; i < reader.FieldCount; i++)
                            if (reader.GetName(i).Equals("movil"))
                                idMovil = i;

                    list.Add(reader.GetString(idMovil));
                }
            }
            finally { reader.Close(); }
            return list.ToArray();
        }

        //Eliminar Listados
        public void BorrarRegistro(int id)
        {
            try
            {
                OdbcCommand cmdDropTable = connection.CreateCommand();
                // The table is dropped before the registros row is deleted; if the drop fails, the
                // catch skips the delete and the registros row remains.
                cmdDropTable.CommandText = "DROP TABLE a"+id+";";
                cmdDropTable.ExecuteNonQuery();

                OdbcCommand cmdDropRegister = connection.CreateCommand();
                cmdDropRegister.CommandText = "DELETE FROM registros WHERE id = " + id + ";";
                cmdDropRegister.ExecuteNonQuery();
            }
            catch (Exception e){Console.WriteLine(e.Message);}           
        }

        public string trataCampo(string campo)
        {
            // The field name is made usable inside backtick quotes: spaces become underscores,
            // backticks are removed and the name is lowercased, so "Movil `2`" becomes "movil_2".
            campo = campo.Replace(" ", "_");
            campo = campo.Replace("`", "");
            campo = campo.ToLower();
            return campo;
        }

    }
}
