/*
 * Places a persona at a nivel with a tipo_relacion and an optional persona_padre id. Both
 * percentages are kept as text, and persona is the navigation back to the owner.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class persona_nivel
    {
        public long id { get; set; }
        public long id_persona { get; set; }
        public long nivel { get; set; }
        public long tipo_relacion { get; set; }
        public Nullable<long> persona_padre { get; set; }
        public string porcentaje { get; set; }
        public string porcentaje_sociedad { get; set; }
    
        public virtual persona persona { get; set; }
    }
}
