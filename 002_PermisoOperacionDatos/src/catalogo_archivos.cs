/*
 * Catalogue entry for a kind of file, with a name, description, link and help text. Flags such as
 * requerido, postulante, renovante and no_adjuntara_archivo are stored as nullable longs. Its
 * archivos collection holds the stored files pointing at it through id_catalogo_archivos.
 */
namespace PermisoOperacionDatos
{
    using System;
    using System.Collections.Generic;
    
    public partial class catalogo_archivos
    {
        public catalogo_archivos()
        {
            // Starts empty so files can be attached to a new entry without a null check.
            this.archivos = new HashSet<archivos>();
        }
    
        public long id { get; set; }
        public string nombre_archivo { get; set; }
        public string descripcion { get; set; }
        public Nullable<long> no_adjuntara_archivo { get; set; }
        public Nullable<long> tipo { get; set; }
        public string link { get; set; }
        public Nullable<long> requerido { get; set; }
        public Nullable<long> postulante { get; set; }
        public Nullable<long> renovante { get; set; }
        public string ayuda { get; set; }
        public string ayuda_num { get; set; }
    
        public virtual ICollection<archivos> archivos { get; set; }
    }
}
