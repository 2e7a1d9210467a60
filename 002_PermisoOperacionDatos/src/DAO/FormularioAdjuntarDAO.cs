/*
 * Reads and writes file-catalog entries (catalogo_archivos) and the attached file records
 * (archivos) that point to them through id_catalogo_archivos. Each method opens its own
 * PermisoOperacionEntities context in a using block, runs one query or change and disposes the
 * context, so calls share no state and returned entities are no longer tracked by any context.
 * Catalog lists come back filtered by tipo or sorted by link and id. Writes call SaveChanges
 * before returning. A catalog entry's no_adjuntara_archivo flag is stored as 1 or 0 and read back
 * as a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionDatos.DAO
{
    public class FormularioAdjuntarDAO
    {
        public static List<catalogo_archivos> ObtenerListaCatalago(long tipo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Sorting by id keeps the list in the same order on every call for a given tipo.
                List<catalogo_archivos> lista = db.catalogo_archivos.Where(ca => ca.tipo == tipo).OrderBy(ca => ca.id).ToList();
                return lista;
            }
        }

        public static List<catalogo_archivos> ObtenerListaCatalagoCompleta()
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Entries are grouped by link, and id breaks ties between entries that share a
                // link value.
                List<catalogo_archivos> lista = db.catalogo_archivos.OrderBy(ca => ca.link).ThenBy(ca => ca.id).ToList();
                return lista;
            }
        }

        public static void AgregarArchivo(archivos a)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                db.archivos.Add(a);
                db.SaveChanges();
            }
        }

        public static int ContarArchivos(long id_catalogo_archivos)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // The count is run as a database query, so the matching files are counted without
                // being loaded.
                return db.archivos.Where(a => a.id_catalogo_archivos == id_catalogo_archivos).Count();
            }
        }

        public static List<archivos> ObtenerArchivosPorCatalogo(long id_catalogo_archivos)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                return db.archivos.Where(a => a.id_catalogo_archivos == id_catalogo_archivos).ToList();
            }
        }

        public static void EliminarArchivo(long id_archivo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Single needs exactly one match and throws InvalidOperationException when there
                // are none or more than one, so nothing is removed in those cases.
                archivos a = db.archivos.Where(ar => ar.id == id_archivo).Single();
                db.archivos.Remove(a);
                db.SaveChanges();
            }
        }

        public static void ActualizarEstadoAdjuntaArchivo(bool no_adjuntara, long id_catalogo_archivo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var catalogo = db.catalogo_archivos.Where(ca => ca.id == id_catalogo_archivo).FirstOrDefault();
                // A true argument stores 1 and false stores 0, which ObtenerEstadoAdjuntaArchivo
                // reads back as the same bool.
                catalogo.no_adjuntara_archivo = (no_adjuntara ? 1 : 0);
                // Null ayuda and ayuda_num values are replaced with empty strings, so this save
                // writes them as empty text rather than null. Existing values are kept as they
                // are.
                catalogo.ayuda = (catalogo.ayuda == null ? "" : catalogo.ayuda);
                catalogo.ayuda_num = (catalogo.ayuda_num == null ? "" : catalogo.ayuda_num);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Determina si el catalogo tiene el boolean adjuntara archivo activado(1) o desactivado(0)
        /// </summary>
        /// <param name="id_catalogo_archivo">Catalogo actual</param>
        /// <returns>0 o 1 (desactivado o activado respectivamente)</returns>
        public static bool ObtenerEstadoAdjuntaArchivo(long id_catalogo_archivo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // The result is true only when the stored flag is exactly 1. For example, 1 gives
                // true, and 0 or any other number gives false.
                return db.catalogo_archivos.Where(ca => ca.id == id_catalogo_archivo).FirstOrDefault().no_adjuntara_archivo == 1;
            }
        }

        /// <summary>
        /// Obtiene el catalogo con el id dado
        /// </summary>
        /// <param name="id_catalogo_archivo">ID del catalogo de archivo que se desea buscar</param>
        /// <returns></returns>
        public static catalogo_archivos ObtenerCatalogoArchivo(long id_catalogo_archivo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Returns null when no catalog entry has this id.
                var catalogo = db.catalogo_archivos.Where(ca => ca.id == id_catalogo_archivo).FirstOrDefault();
                return catalogo;
            }
        }

        /// <summary>
        /// Obtener un archivo con el id dado
        /// </summary>
        /// <param name="id_archivo">ID del archivo que se desea buscar</param>
        /// <returns></returns>
        public static archivos ObtenerArchivo(long id_archivo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Returns null when no file has this id.
                var archivo = db.archivos.Where(a => a.id == id_archivo).FirstOrDefault();
                return archivo;
            }
        }

        /// <summary>
        /// Actualiza la descripcion de un achivo con el id dado
        /// </summary>
        /// <param name="id_archivo">ID del archivo a actualizar</param>
        /// <param name="descripcion">Descripcion del archivo a actualizar</param>
        public static void ActualizarDescripcion(long id_archivo, string descripcion)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var archivo = db.archivos.Where(ar => ar.id == id_archivo).FirstOrDefault();
                // The entity is tracked by this context, so SaveChanges writes only the changed
                // descripcion column.
                archivo.descripcion = descripcion;
                db.SaveChanges();
            }
        }

        public static List<catalogo_archivos> ObtenerListaCatalagoPorTipoArchivo(long tipoArchivo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Uses the same tipo filter as ObtenerListaCatalago but adds no ordering, so rows
                // come back in whatever order the database returns them.
                var lista = db.catalogo_archivos.Where(ca => ca.tipo == tipoArchivo).ToList();
                return lista;
            }
        }

        public static List<archivos> ObtenerListaArchivos()
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Returns every file record, sorted alphabetically by nombre_archivo.
                var lista = db.archivos.OrderBy(v => v.nombre_archivo).ToList();
                return lista;
            }
        }
    }
}
