/*
 * Commune row. id_pr links it to its provincia_cl, the step LocalizacionDAO follows to reach the
 * region.
 */
namespace PermisoOperacionDatos
{
    public partial class comuna_cl
    {
        public long id_co { get; set; }
        public long id_pr { get; set; }
        public string str_descripcion { get; set; }
    
        public virtual provincia_cl provincia_cl { get; set; }
    }
}
