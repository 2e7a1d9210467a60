/*
 * Links a field id to a person id, both stored as longs.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class PersonaCheckDTO
    {
        public long id_campo { get; set; }
        public long id_persona { get; set; }

    }
}
