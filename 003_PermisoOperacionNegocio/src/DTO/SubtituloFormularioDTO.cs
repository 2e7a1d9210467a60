/*
 * Holds a form subtitle name with an optional title id and form number.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class SubtituloFormularioDTO
    {
        
        public long id { get; set; }
        public string nombre { get; set; }
        public long? id_titulo_formulario { get; set; }
        public long? numero_formulario { get; set; }


    }
}
