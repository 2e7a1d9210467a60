/*
 * Pairs an id with an optional porcentajeFaltante value.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class PorcentajeDTO
    {
        public long id { get; set; }
        public long? porcentajeFaltante { get; set; }

    }
}
