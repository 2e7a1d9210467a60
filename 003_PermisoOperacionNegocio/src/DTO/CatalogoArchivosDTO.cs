/*
 * Holds one attachment catalog entry; FormularioAdjuntarBO writes postulante and renovante as Sí
 * or No text, sometimes followed by a help suffix.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class CatalogoArchivosDTO
    {
        public int inc { get; set; }
        public long id { get; set; }
        public string nombre_archivo { get; set; }
        public string descripcion { get; set; }
        public bool no_adjunta_archivo { get; set; }
        public string link { get; set; }
        public string postulante { get; set; }
        public string renovante { get; set; }
        public string ayuda { get; set; }
        public string ayuda_num { get; set; }
    }
}
