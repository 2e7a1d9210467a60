/*
 * Region row with descripcion and romano text, plus stored province and commune counts. It
 * navigates down to its provincia_cl set, which the constructor starts empty.
 */
namespace PermisoOperacionDatos
{
    using System.Collections.Generic;
    
    public partial class region_cl
    {
        public region_cl()
        {
            this.provincia_cl = new HashSet<provincia_cl>();
        }
    
        public long id_re { get; set; }
        public string str_descripcion { get; set; }
        public string str_romano { get; set; }
        public long num_provincias { get; set; }
        public long num_comunas { get; set; }
    
        public virtual ICollection<provincia_cl> provincia_cl { get; set; }
    }
}
