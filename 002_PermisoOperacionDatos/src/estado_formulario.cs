/*
 * Stores one estado string for a numero_formulario.
 */
namespace PermisoOperacionDatos
{
    public partial class estado_formulario
    {
        public long numero_formulario { get; set; }
        public string estado { get; set; }
    }
}
