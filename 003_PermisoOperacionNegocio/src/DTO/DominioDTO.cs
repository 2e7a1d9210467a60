/*
 * One domain entry; DominioBO copies the row's num_key into the nullable key.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class DominioDTO
    {
        
        public long id { get; set; }
        public long? key { get; set; }
        public string value { get; set; }
        public string filtro { get; set; }

    }
}
