/*
 * Value row grouped by the optional num_key that DominioDAO filters on, with value and filtro
 * text.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class dominio
    {
        public long id { get; set; }
        public Nullable<long> num_key { get; set; }
        public string value { get; set; }
        public string filtro { get; set; }
    }
}
