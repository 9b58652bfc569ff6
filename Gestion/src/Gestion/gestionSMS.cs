/*
 * Holds the details of one SMS send in private fields, which enviarSMS fills.
 */
using Entidades;

namespace Gestion
{
    public class gestionSMS
    {       
        private string _destino;
        private string _prefijo;
        private string _fechaenvio;
        private string _sms;       
        private user _usuario;
        /// <summary>
        /// Copies each argument into its field without checks, so each call replaces every value
        /// stored by the previous one.
        /// </summary>
        public void enviarSMS(user usuario, string remite, string prefijo, string destino, string sms, int tipo, int ahora, string fechaenvio)
        {
            _destino    = destino;
            _prefijo    = prefijo;
            _remite     = remite;
            _usuario    = usuario;
            _sms        = sms;
            _tipo       = tipo;
            _ahora      = ahora;
            _fechaenvio = fechaenvio;
        }
        /// <summary>
        /// These starting values last only until the first enviarSMS call overwrites them.
        /// </summary>
        private string _remite= "";
        private int _tipo=1;
        private int _ahora=1;
    }
}
