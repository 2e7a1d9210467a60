/*
 * Places a person at a numbered level, with a parent person id and relation type, percentages as
 * strings and optionally the full PersonaDTO.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class PersonaNivelDTO
    {
        
        public long id { get; set; }
        public long id_persona { get; set; }
        public long nivel { get; set; }
        public long tipo_relacion { get; set; }
        public long persona_padre { get; set; }
        public string porcentaje { get; set; }
        public string porcentaje_sociedad { get; set; }

        public PersonaDTO persona { get; set; }

    }
}
