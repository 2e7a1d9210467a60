/*
 * Describes one form field: its type, label, title and subtitle, help text, value, order, sizes,
 * related fields and special conditions, all as plain settable properties.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class CampoDTO
    {
        
        public long id { get; set; }
        public string nombre_tipo { get; set; }
        public string descripcion { get; set; }
        public long? numero_formulario { get; set; }
        public string tipo_dato { get; set; }
        public string valor { get; set; }
        public long? orden { get; set; }
        public string titulo { get; set; }
        public string subtitulo { get; set; }
        public long? id_campo_relacionado { get; set; }
        public long? num_campo { get; set; }
        /// <summary>
        /// requerido and renovante are plain bools, so they read false unless set, while the
        /// nullable numeric members read null.
        /// </summary>
        public bool requerido { get; set; }
        public string ayuda { get; set; }
        public long? id_archivo { get; set; }
        public long? alto { get; set; }
        public long? tamaño { get; set; }
        public long? id_campo_relacionado_2 { get; set; }
        public long? num_campo_relacionado_2 { get; set; }
        public string bloquearcampos { get; set; }
        public string condiciones_especiales { get; set; }
        public bool renovante { get; set; }
        public string aux { get; set; }
    }


    
}
