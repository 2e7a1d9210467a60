/*
 * Pairs a required id_persona with a required id_campo.
 */
namespace PermisoOperacionDatos
{
    public partial class persona_check
    {
        public long id_persona { get; set; }
        public long id_campo { get; set; }
    }
}
