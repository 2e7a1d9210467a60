/*
 * Title text with an optional numero_formulario it belongs to.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class titulo_formulario
    {
        public long id { get; set; }
        public string titulo { get; set; }
        public Nullable<long> numero_formulario { get; set; }
    }
}
