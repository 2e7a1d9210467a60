/*
 * Country row with an iso code and a nombre; LocalizacionDAO returns every row.
 */
namespace PermisoOperacionDatos
{
    public partial class paises
    {
        public long id { get; set; }
        public string iso { get; set; }
        public string nombre { get; set; }
    }
}
