/*
 * Holds a region id together with its description text.
 */
using PermisoOperacionDatos.DAO;

namespace PermisoOperacionNegocio.DTO
{
    public class RegionDTO
    {
        public long IdRegion { get; set; }
        public string Descripcion { get; set; }
    }
}
