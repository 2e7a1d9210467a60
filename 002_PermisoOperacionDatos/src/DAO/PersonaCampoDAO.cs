/*
 * Loads all campos_persona rows into a list through a context that is disposed as soon as the
 * query has run.
 */
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionDatos.DAO
{
    public class PersonaCampoDAO
    {
        public static List<campos_persona> ObtenerCamposPersona()
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                return ctx.campos_persona.ToList();
            }
        }    
    }
}
