/*
 * Pairs a text id_campo with an optional numeric id_documento.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class campo_documento
    {
        public long id { get; set; }
        public string id_campo { get; set; }
        public Nullable<long> id_documento { get; set; }
    }
}
