/*
 * Returns every dominio row whose num_key equals the argument, using a short-lived context and
 * materializing the list before the context is disposed.
 */
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionDatos.DAO
{
    public class DominioDAO
    {
        public static List<dominio> ObtenerDominio(long num_key)
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                return ctx.dominio.Where(d => d.num_key == num_key).ToList();
            }
        }
    }

}
