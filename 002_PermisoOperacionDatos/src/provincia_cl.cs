/*
 * Province row under the region id_re, with a stored num_comunas count. It navigates up to
 * region_cl and down to its comuna_cl set, which the constructor starts empty.
 */
namespace PermisoOperacionDatos
{
    using System.Collections.Generic;
    
    public partial class provincia_cl
    {
        public provincia_cl()
        {
            this.comuna_cl = new HashSet<comuna_cl>();
        }
    
        public long id_pr { get; set; }
        public long id_re { get; set; }
        public string str_descripcion { get; set; }
        public long num_comunas { get; set; }
    
        public virtual ICollection<comuna_cl> comuna_cl { get; set; }
        public virtual region_cl region_cl { get; set; }
    }
}
