/*
 * Holds one license entry: an id plus category, game name and modality, all as text.
 */
using PermisoOperacionDatos;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.DTO;

namespace PermisoOperacionNegocio.DTO
{
    public class LicenciasJuegoDTO
    {
        public long id { get; set; }
        public string categoria { get; set; }
        public string nombre_juego { get; set; }
        public string modalidad { get; set; }
    }
}
