/*
 * Runs one pass over the local database. It opens the connection and creates two lists, Clientes
 * and Proveedores. Then it adds rows to them, prints every list and the Clientes mobile numbers,
 * and shows what trataCampo makes of a column name. It deletes both lists and closes the
 * connection. After that it builds a user and a pais that need no connection. AbrirConexion has to
 * come before the other bd calls and CerrarConexion after them.
 */
using System;
using Datos;
using Entidades;
using Gestion;

namespace Ejemplo
{
    /// <summary>
    /// Recorre los trabajos de las listas sobre bd/bd.mdb e imprime lo que devuelven.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            local bd = new local();
            bd.AbrirConexion();

            string[] campos = { "Nombre", "Movil" };
            int clientes = bd.CrearRegistro("Clientes", campos);
            int proveedores = bd.CrearRegistro("Proveedores", new string[] { "Empresa", "MOVIL" });
            Console.WriteLine("Listas creadas: " + clientes + ", " + proveedores);

            bd.AddRegistro(clientes, campos, new string[] { "Ana", "600111222" });
            // The tests expect a row with an empty mobile not to be written, so Luis is left out
            // of the Clientes numbers.
            bd.AddRegistro(clientes, campos, new string[] { "Luis", "" });
            bd.AddRegistro(clientes, campos, new string[] { "Eva", "600333444" });
            bd.AddRegistro(proveedores, new string[] { "Empresa", "MOVIL" }, new string[] { "Acme", "611000000" });

            foreach (grupo g in bd.ObtenerGrupos())
                Console.WriteLine("Lista " + g.getId() + ": " + g);
            Console.WriteLine("Moviles de Clientes: " + string.Join(", ", bd.ObtenerRegistros(clientes)));
            // Spaces and backticks become underscores and the result is lowercased, giving
            // "tel__casa".
            Console.WriteLine("Campo \"Tel `Casa\": " + bd.trataCampo("Tel `Casa"));

            bd.BorrarRegistro(proveedores);
            // The cast picks the object[] overload, which joins each grupo through its ToString.
            Console.WriteLine("Tras borrar Proveedores: " + string.Join("; ", (object[])bd.ObtenerGrupos()));
            // Both lists are deleted before closing, so bd.mdb no longer holds them.
            bd.BorrarRegistro(clientes);
            bd.CerrarConexion();

            user usuario = new user(1, "ana@example.com", "clave");
            new gestionSMS().enviarSMS(usuario, "Back end", "34", "600111222", "Hola", 1, 1, "2026-12-23");
            Console.WriteLine("SMS anotado para " + usuario.getEmail() + "; pais: " + new pais("ES", "España"));
        }
    }
}
