/*
 * One text value of a registro_lista, located by id_registro and num_campo.
 */
namespace PermisoOperacionDatos
{
    public partial class valores_lista
    {
        public long id_registro { get; set; }
        public long num_campo { get; set; }
        public string valor { get; set; }
    
        public virtual registro_lista registro_lista { get; set; }
    }
}
