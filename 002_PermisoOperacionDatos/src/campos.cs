/*
 * Field definition row tied to a numero_formulario. It holds an optional orden, tipo_dato, titulo
 * and subtitulo text, layout numbers (num_columna, alto, tamaño), and flags such as requerido and
 * renovante stored as nullable longs. Related fields are referenced by id_campo_relacionado and by
 * the id/num pair ending in _2. Its registro_lista rows hang off the collection set up in the
 * constructor.
 */
namespace PermisoOperacionDatos
{
    using System;
    using System.Collections.Generic;
    
    public partial class campos
    {
        public campos()
        {
            // A new campos starts with an empty set, so rows can be added without a null check.
            this.registro_lista = new HashSet<registro_lista>();
        }
    
        public long id { get; set; }
        public string nombre_tipo { get; set; }
        public string descripcion { get; set; }
        public long numero_formulario { get; set; }
        public Nullable<long> orden { get; set; }
        public string valor { get; set; }
        public string tipo_dato { get; set; }
        public string titulo { get; set; }
        public string subtitulo { get; set; }
        public Nullable<long> id_campo_relacionado { get; set; }
        public Nullable<long> num_columna { get; set; }
        public Nullable<long> requerido { get; set; }
        public string ayuda { get; set; }
        public Nullable<long> id_archivo { get; set; }
        public Nullable<long> alto { get; set; }
        public Nullable<long> tamaño { get; set; }
        public string condiciones_especiales { get; set; }
        public Nullable<long> id_campo_relacionado_2 { get; set; }
        public Nullable<long> num_campo_relacionado_2 { get; set; }
        public string bloquear_campos { get; set; }
        public Nullable<long> renovante { get; set; }
        public string aux { get; set; }
    
        public virtual ICollection<registro_lista> registro_lista { get; set; }
    }
}
