/*
 * Carries one stored attachment; FormularioAdjuntarBO fills every member but estado when reading
 * records, with null size and ids as 0.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class ArchivoDTO
    {
        public long id { get; set; }
        public string nombre_archivo { get; set; }
        public long tamaño { get; set; }
        public string md5 { get; set; }
        public long id_catalogo_archivos { get; set; }
        public string descripcion { get; set; }
        public long id_persona { get; set; }
        public long id_registro { get; set; }
        public string estado { get; set; }
    }
}
