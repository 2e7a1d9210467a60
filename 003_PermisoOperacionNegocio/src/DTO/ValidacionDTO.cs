/*
 * Describes one validation rule: type, target field, operator, other fields as text, message,
 * required flag, a numeric value and an extra validation id.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class ValidacionDTO
    {
        
        public long id { get; set; }
        public string tipo { get; set; }
        public long campo { get; set; }
        public string operador { get; set; }
        public string campos { get; set; }
        public long id_validacion_adicional { get; set; }
        public string mensaje { get; set; }
        public bool requerido { get; set; }
        public long valor { get; set; }

    }
}
