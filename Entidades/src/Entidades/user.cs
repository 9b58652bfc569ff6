/*
 * Builds a record from an int id, an email and a clave, which have getters but no setters and so
 * stay fixed after construction. creditos and the personal and address strings are filled in
 * afterwards through individual setters.
 */
using System;
using System.Text;

namespace Entidades {
    public class user {
        private int usuario;
        private String email;
        private String clave;
        private int creditos;
        /// <summary>
        /// Each of these strings stays null until its setter runs, so any getter may return null
        /// for a field that was never set.
        /// </summary>
        private String nombre, apellidos, empresa, movil, telefono, domicilio, localidad, ciudad, pais, prefijo_pais, dni;

        /// <summary>
        /// creditos is not a parameter here and starts at 0 until setCreditos is called.
        /// </summary>
        public user(int usuario, String email, String clave) {
            this.usuario = usuario;
            this.email = email;
            this.clave = clave;
        }
        
        public int getId() {
            return this.usuario;
        }

        /// <summary>
        /// Any int is accepted, including negative values; the new value replaces the old one
        /// rather than being added to it.
        /// </summary>
        public void setCreditos(int creditos) {
            this.creditos = creditos;
        }

        public int getCreditos() {
            return this.creditos;
        }

        public String getEmail() {
            return this.email;
        }

        public String getClave() {
            return this.clave;
        }

        public String getNombre() {
            return this.nombre;
        }

        public String getApellidos() {
            return apellidos;
        }

        public String getDomicilio() {
            return domicilio;
        }

        public String getLocalidad() {
            return localidad;
        }

        public String getCiudad() {
            return ciudad;
        }

        public String getPais() {
            return pais;
        }

        /// <summary>
        /// prefijo_pais and pais are separate fields, so setting one never changes the other.
        /// </summary>
        public String getPrefijo_Pais() {
            return prefijo_pais;
        }

        public String getDni() {
            return dni;
        }

        public String getTelefono() {
            return telefono;
        }

        public String getMovil() {
            return movil;
        }

        public String getEmpresa() {
            return empresa;
        }

        public void setNombre(String nombre) {
            this.nombre = nombre;
        }

        public void setApellidos(String apellidos) {
            this.apellidos = apellidos;
        }

        public void setDomicilio(String domicilio) {
            this.domicilio = domicilio;
        }

        public void setLocalidad(String localidad) {
            this.localidad = localidad;
        }

        public void setCiudad(String ciudad) {
            this.ciudad = ciudad;
        }

        public void setPais(String pais) {
            this.pais = pais;
        }

        public void setPrefijo_Pais(String prefijo_pais) {
            this.prefijo_pais = prefijo_pais;
        }

        /// <summary>
        /// Strings are stored exactly as passed, with no trimming, format check or null check.
        /// </summary>
        public void setDni(String dni) {
            this.dni = dni;
        }

        public void setTelefono(String telefono) {
            this.telefono = telefono;
        }

        public void setMovil(String movil) {
            this.movil = movil;
        }

    }
}
