/*
 * Describes one heading of a list field: its id and name, the owning field id, an optional parent
 * heading, type, related fields, help text and height. The requerido, bloqueado and visible flags
 * are plain bools that read false unless set.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class ListaEncabezadoDTO {

        public long id { get; set; }
        public string Nombre { get; set; }
        public long id_campo { get; set; }
        public long? id_encabezado { get; set; }
        public string tipo { get; set; }
        public long? id_campo_relacionado { get; set; }
        public long? num_campo { get; set; }
        public bool requerido { get; set; }
        public bool bloqueado { get; set; }
        public string titulo { get; set; }
        public string descripcion { get; set; }
        public long? num_campo_relacionado { get; set; }
        public string ayuda { get; set; }
        public long? alto { get; set; }
        public long? id_campo_relacionado_2 { get; set; }
        public long? num_campo_relacionado_2 { get; set; }
        public bool visible { get; set; }
        public string aux { get; set; }
    }
}
