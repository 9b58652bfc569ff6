/*
 * Holds one record made of an int id, three strings and an int grupo. Values can be filled through
 * the five-argument constructor, through the public fields directly, or through the get/set pairs.
 * Nothing is checked or converted, so fecha stays exactly the string the caller passed.
 */
using System;
using System.Text;

namespace Entidades {
    public class envios {
        /// <summary>
        /// Only id is protected; the other four fields are public, so a setter and a direct field
        /// write change the same storage, and either change shows in the getters.
        /// </summary>
        protected int id;
        public String titulo;
        public String mensaje;
        public String fecha;
        public int grupo;
        
        /// <summary>
        /// Leaves id and grupo at 0 and the three strings null until they are assigned.
        /// </summary>
        public envios() {
        }

        public envios(int id, String titulo, String mensaje, String fecha, int grupo) {
            this.id = id;
            this.titulo = titulo;
            this.mensaje = mensaje;
            this.fecha = fecha;
            this.grupo = grupo;
        }

        public int getId() {
            return this.id;
        }

        public void setId(int id) {
            this.id = id;
        }

        public String getTitulo() {
            return this.titulo;
        }

        public void setTitulo(String titulo) {
            this.titulo = titulo;
        }

        public String getMensaje() {
            return this.mensaje;
        }

        public void setMensaje(String mensaje) {
            this.mensaje = mensaje;
        }

        public String getFecha() {
            return this.fecha;
        }

        public void setFecha(String fecha) {
            this.fecha = fecha;
        }

        public int getGrupo() {
            return this.grupo;
        }

        public void setGrupo(int grupo) {
            this.grupo = grupo;
        }
    }
}
