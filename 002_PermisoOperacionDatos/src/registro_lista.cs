/*
 * One record of a list field, tied to its campos row by id_campo. Its valores_lista set, started
 * empty, holds the values, each tagged with a num_campo. id_registro_lista, id_encabezado and
 * obligatorio are optional.
 */
namespace PermisoOperacionDatos
{
    using System;
    using System.Collections.Generic;
    
    public partial class registro_lista
    {
        public registro_lista()
        {
            this.valores_lista = new HashSet<valores_lista>();
        }
    
        public long id { get; set; }
        public long id_campo { get; set; }
        public Nullable<long> id_registro_lista { get; set; }
        public Nullable<long> id_encabezado { get; set; }
        public Nullable<long> obligatorio { get; set; }
    
        public virtual campos campos { get; set; }
        public virtual ICollection<valores_lista> valores_lista { get; set; }
    }
}
