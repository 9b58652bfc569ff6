/*
 * Pairs a code string with a name; getId returns the code, while ToString returns only the name.
 */
using System;
using System.Text;

namespace Entidades {
    public class pais {
        private String code;
        private String nombre;
        
        public pais(String code,String pais) {
            this.code = code;
            this.nombre = pais;
        }

        public String getId() {
            return this.code;
        }

        public String getPais() {
            return this.nombre;
        }

        override public String ToString() {
            return nombre;
        }
    }
}
