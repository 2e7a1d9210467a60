/*
 * Holds a comuna id together with its description text.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class ComunaDTO
    {
        public string Descripcion { get; set; }
        public long IdComuna { get; set; }

    }
}
