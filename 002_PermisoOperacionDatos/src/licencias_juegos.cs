/*
 * Text row of categoria, nombre_juego and modalidad, keyed by id.
 */
namespace PermisoOperacionDatos
{
    public partial class licencias_juegos
    {
        public long id { get; set; }
        public string categoria { get; set; }
        public string nombre_juego { get; set; }
        public string modalidad { get; set; }
    }
}
