/*
 * Names a persona field with its persona_tipo and an optional altura_campo; PersonaCampoDAO
 * returns all of these rows.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class campos_persona
    {
        public long numero { get; set; }
        public string nombre_campo { get; set; }
        public string persona_tipo { get; set; }
        public Nullable<long> altura_campo { get; set; }
    }
}
