/*
 * Stored file record with a name, an optional size and an md5 string. It belongs to a
 * catalogo_archivos entry through id_catalogo_archivos and carries optional id_persona and
 * id_registro numbers.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class archivos
    {
        public long id { get; set; }
        public string nombre_archivo { get; set; }
        public Nullable<long> tamaño { get; set; }
        public string md5 { get; set; }
        public long id_catalogo_archivos { get; set; }
        public string descripcion { get; set; }
        public Nullable<long> id_persona { get; set; }
        public Nullable<long> id_registro { get; set; }
    
        public virtual catalogo_archivos catalogo_archivos { get; set; }
    }
}
