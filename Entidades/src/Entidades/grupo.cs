/*
 * Holds an id, a name, a user count and a local flag, all fixed at construction and read back only
 * through getters and a ToString that joins the name and the count.
 */
using System;

namespace Entidades
{
    public class grupo
    {
        private int id;
        private String nombre;
        private int usuarios;
        private bool local;

        /// <summary>
        /// This three-argument form never assigns local, so it keeps its default of false and
        /// getLocal reports false for groups built this way.
        /// </summary>
        public grupo(int id, String grupo, int usuarios)
        {
            this.id = id;
            this.nombre = grupo;
            this.usuarios = usuarios;
        }

        public grupo(int id, String grupo, int usuarios, bool local)
        {
            this.id = id;
            this.nombre = grupo;
            this.usuarios = usuarios;
            this.local = local;
        }

        public int getId()
        {
            return this.id;
        }

        public int getUsuarios()
        {
            return this.usuarios;
        }

        public String getNombre()
        {
            return nombre;
        }

        override public String ToString()
        {
            // Example: nombre "A" with usuarios 3 gives "A - 3"; a null nombre concatenates as
            // empty text, giving " - 3".
            return nombre + " - " + usuarios;
        }

        public bool getLocal()
        {
            return this.local;
        }
    }
}
