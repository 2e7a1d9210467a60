/*
 * Column definition for a list-style field, belonging to a campo through the required id_campo. It
 * carries its own label, tipo, descripcion, titulo, ayuda and alto. Flags such as requerido,
 * bloqueado and visible are nullable longs. Related fields are referenced by id and num pairs, the
 * second pair ending in _2.
 */
namespace PermisoOperacionDatos
{
    using System;
    
    public partial class lista_encabezados
    {
        public long id { get; set; }
        public string nombre_encabezado { get; set; }
        public long id_campo { get; set; }
        public Nullable<long> id_encabezado { get; set; }
        public string tipo { get; set; }
        public Nullable<long> id_campo_relacionado { get; set; }
        public Nullable<long> num_campo { get; set; }
        public Nullable<long> requerido { get; set; }
        public Nullable<long> bloqueado { get; set; }
        public string descripcion { get; set; }
        public string titulo { get; set; }
        public Nullable<long> num_campo_relacionado { get; set; }
        public string ayuda { get; set; }
        public Nullable<long> alto { get; set; }
        public Nullable<long> id_campo_relacionado_2 { get; set; }
        public Nullable<long> num_campo_relacionado_2 { get; set; }
        public Nullable<long> visible { get; set; }
        public string aux { get; set; }
    }
}
