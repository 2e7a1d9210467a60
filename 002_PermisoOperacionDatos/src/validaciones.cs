/*
 * Validation rule row. tipo and operador apply to campo or to the text list campos, with a mensaje
 * and an optional valor. Numeric references go through num_campo, num_campo2 and num_formulario,
 * and id_validacion_adicional holds a further rule id.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class validaciones
    {
        public long id { get; set; }
        public string tipo { get; set; }
        public string campo { get; set; }
        public string operador { get; set; }
        public string campos { get; set; }
        public Nullable<long> id_validacion_adicional { get; set; }
        public string mensaje { get; set; }
        public Nullable<long> requerido { get; set; }
        public string valor { get; set; }
        public Nullable<long> num_campo { get; set; }
        public Nullable<long> num_formulario { get; set; }
        public Nullable<long> num_campo2 { get; set; }
    }
}
