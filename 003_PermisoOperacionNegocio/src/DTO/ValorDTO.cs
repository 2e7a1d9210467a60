/*
 * One text value, keyed by its row id and column number.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class ValorDTO
    {
        public long id_registro { get; set; }
        public long num_campo { get; set; }
        public string valor { get; set; }
    }
}
