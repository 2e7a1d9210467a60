/*
 * Pairs a field id with a filter column, filter text and a column to sum.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class CampoFiltradoDTO
    {
        
        public long idCampo { get; set; }
        public long columnaFiltro { get; set; }
        public string filtro { get; set; }
        public long columnaSuma { get; set; }


    }
}
