/*
 * Pairs a form number with its state held as text.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class EstadoFormularioDTO
    {
        

        
        public long numero_formulario { get; set; }
        public string estado { get; set; }

    }
}
