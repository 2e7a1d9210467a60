/*
 * Row keyed by id with an optional whole-number porcentaje_faltante.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class porcentaje
    {
        public long id { get; set; }
        public Nullable<long> porcentaje_faltante { get; set; }
    }
}
