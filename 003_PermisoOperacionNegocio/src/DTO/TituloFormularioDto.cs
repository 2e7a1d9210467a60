/*
 * Holds a form title with its id and optional form number.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class TituloFormularioDTO
    {
        
        public long id { get; set; }
        public string titulo { get; set; }
        public long? numero_formulario { get; set; }

    }
}
