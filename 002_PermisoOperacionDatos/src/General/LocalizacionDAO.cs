/*
 * Read-only lookups over the Chilean region, province and commune tables and the country table.
 * Each method opens its own context, runs one query and returns the materialized result before
 * disposing the context.
 */
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionDatos.General
{
    public class LocalizacionDAO
    {
        public static List<comuna_cl> ObtenerComunas(long id_region)
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                // Communes carry only a province id, so the region match goes through the
                // provincia_cl navigation.
                return ctx.comuna_cl.Where(c => c.provincia_cl.id_re == id_region).ToList();
            }
        }
        public static List<region_cl> ObtenerRegiones()
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                return ctx.region_cl.ToList();
            }
        }
        public static List<paises> ObtenerPaises()
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                return ctx.paises.ToList();
            }
        }

        public static long ObtenerIdRegionPorNombreComuna(string NombreComuna)
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                // The name must match exactly. If no commune matches, FirstOrDefault gives 0; if
                // several match, the first one's region is returned.
                return ctx.comuna_cl.Where(c => c.str_descripcion == NombreComuna).Select(c => c.provincia_cl.id_re).FirstOrDefault();
            }
        }
    }
}
