/*
 * Subtitle nombre, optionally linked to a titulo_formulario id and to a numero_formulario.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class subtitulo_formulario
    {
        public long id { get; set; }
        public string nombre { get; set; }
        public Nullable<long> id_titulo_formulario { get; set; }
        public Nullable<long> numero_formulario { get; set; }
    }
}
