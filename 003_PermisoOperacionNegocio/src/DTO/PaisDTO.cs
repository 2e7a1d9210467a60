/*
 * Holds a country id together with its description text.
 */
using PermisoOperacionDatos.DAO;

namespace PermisoOperacionNegocio.DTO
{
    public class PaisDTO
    {
        public long IdPais { get; set; }
        public string Descripcion { get; set; }
    }
}
