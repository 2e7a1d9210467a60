/*
 * Moves attachment catalog entries and stored file records between the data layer's
 * FormularioAdjuntarDAO and the DTOs used above it. Catalog lookups become CatalogoArchivosDTO
 * lists, with the numeric postulante and renovante flags shown as "Sí" when 1 and "No" otherwise.
 * File records become ArchivoDTO objects, with null sizes and ids read as 0. Writes (add, delete,
 * update a description, set the no-attach flag) go straight to the DAO. EliminarArchivo also
 * removes the file from disk before touching the database.
 */
using PermisoOperacionDatos;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionNegocio.BussinessObjects
{
    public class FormularioAdjuntarBO
    {

        public static List<CatalogoArchivosDTO> ObtenerFormulario(long tipo)
        {
            // The lambda below captures this counter. ToList runs the projection at once and in
            // order, so rows are numbered 1, 2, 3 and each call starts again at 1.
            int inc = 1;
            var retorno = FormularioAdjuntarDAO.ObtenerListaCatalago(tipo).Select(a => {
                    
               var posAyuda = "";
               var renAyuda = "";
               // ayuda_num sends a help suffix to one column. A leading P sends the rest to
               // postulante; any other value goes whole to renovante. Example: "P3" with
               // postulante = 1 gives postulante "Sí3", and "4" with renovante = 0 gives renovante
               // "No4". Null or empty leaves both suffixes empty.
               if (!string.IsNullOrEmpty(a.ayuda_num))
               {
                   if (a.ayuda_num.StartsWith("P"))
                   {
                       posAyuda = a.ayuda_num.Substring(1);
                   }
                   else
                   {
                       renAyuda = a.ayuda_num;
                   }
               }

                CatalogoArchivosDTO dto = new CatalogoArchivosDTO() { 
                  inc = inc++,            
                  id = a.id,
                  descripcion = a.descripcion,
                  nombre_archivo = a.nombre_archivo,
                  link = a.link,
                  postulante = (a.postulante == 1 ? "Sí" : "No") + posAyuda,
                  renovante = (a.renovante == 1 ? "Sí" : "No") + renAyuda,
                  ayuda = a.ayuda,
                  ayuda_num = a.ayuda_num
                };
                return dto;
            }).ToList();
            return retorno;
        }

        public static List<CatalogoArchivosDTO> ObtenerTodosLosArchivos()
        {
            // Unlike ObtenerFormulario, this leaves inc, ayuda and ayuda_num unset and adds no
            // suffix to the Sí/No text.
            var retorno = FormularioAdjuntarDAO.ObtenerListaCatalagoCompleta().Select(a => new CatalogoArchivosDTO
            {
                id = a.id,
                descripcion = a.descripcion,
                nombre_archivo = a.nombre_archivo,
                link = a.link,
                postulante = a.postulante == 1 ? "Sí" : "No",
                renovante = a.renovante == 1 ? "Sí" : "No"

            }).ToList();
            return retorno;
        }

        public static void AgregarArchivo(ArchivoDTO a)
        {
            // Only the fields below reach the entity; the DTO's id and estado are not copied.
            PermisoOperacionDatos.archivos archivo = new PermisoOperacionDatos.archivos
            {
                id_catalogo_archivos = a.id_catalogo_archivos,
                md5 = a.md5,
                nombre_archivo = a.nombre_archivo,
                tamaño = a.tamaño,
                id_persona = a.id_persona,
                id_registro = a.id_registro,
                descripcion = a.descripcion
            };

            FormularioAdjuntarDAO.AgregarArchivo(archivo);
        }

        public static int ContarArchivos(long id_catalogo_archivos)
        {
             return FormularioAdjuntarDAO.ContarArchivos(id_catalogo_archivos);
        }

        public static List<ArchivoDTO> ObtenerArchivosPorCatalogo(long id_catalogo_archivos)
        {
            // GetValueOrDefault turns null size, person and record columns into 0; ObtenerArchivo
            // and VerificarArchivo repeat the same mapping.
            var retorno = FormularioAdjuntarDAO.ObtenerArchivosPorCatalogo(id_catalogo_archivos).Select(a => {return new ArchivoDTO
            {
                id = a.id,
                id_catalogo_archivos = a.id_catalogo_archivos,
                md5 = a.md5,
                nombre_archivo = a.nombre_archivo,
                tamaño = a.tamaño.GetValueOrDefault(),
                descripcion = a.descripcion,
                id_persona = a.id_persona.GetValueOrDefault(),
                id_registro = a.id_registro.GetValueOrDefault()
            }; }).ToList();
            return retorno;
        }

        /// <summary>
        /// The disk file goes before the database record. If File.Delete throws, the DAO call is
        /// never reached and the record stays. A path that does not exist makes File.Delete return
        /// without error, so the record is still removed.
        /// </summary>
        public static void EliminarArchivo(string Path, long id_archivo)
        {
            System.IO.File.Delete(Path);
            FormularioAdjuntarDAO.EliminarArchivo(id_archivo);
        }


        /// <summary>
        /// Passes the no-attach flag for one catalog entry to the DAO; ObtenerCatalogoArchivo reads
        /// it back as no_adjunta_archivo.
        /// </summary>
        public static void ActualizarEstadoAdjuntaArchivo(bool no_adjuntara, long id_catalogo_archivo)
        {
            FormularioAdjuntarDAO.ActualizarEstadoAdjuntaArchivo(no_adjuntara, id_catalogo_archivo);
        }

        public static  bool ObtenerEstadoAdjuntaArchivo(long id_catalogo_archivo)
        {
            return FormularioAdjuntarDAO.ObtenerEstadoAdjuntaArchivo(id_catalogo_archivo);
        }

        public static CatalogoArchivosDTO ObtenerCatalogoArchivo(long id_catalogo_archivo)
        {
            var catalogo = FormularioAdjuntarDAO.ObtenerCatalogoArchivo(id_catalogo_archivo);
            // Only these fields are filled. no_adjuntara_archivo is numeric, and only the value 1
            // becomes true.
            CatalogoArchivosDTO retorno = new CatalogoArchivosDTO
            {
                descripcion = catalogo.descripcion,
                id = catalogo.id,
                no_adjunta_archivo = catalogo.no_adjuntara_archivo == 1,
                nombre_archivo = catalogo.nombre_archivo,
                link = catalogo.link
            };

            return retorno;
        }

        public static ArchivoDTO ObtenerArchivo(long id_archivo)
        {
            var a = FormularioAdjuntarDAO.ObtenerArchivo(id_archivo);
            ArchivoDTO archivo = new ArchivoDTO
            {
                id = a.id,
                id_catalogo_archivos = a.id_catalogo_archivos,
                md5 = a.md5,
                nombre_archivo = a.nombre_archivo,
                tamaño = a.tamaño.GetValueOrDefault(),
                descripcion = a.descripcion,
                id_persona = a.id_persona.GetValueOrDefault(),
                id_registro = a.id_registro.GetValueOrDefault()
            };
            return archivo;
        }

        public static void ActualizarDescripcion(long id_archivo, string descripcion)
        {
            FormularioAdjuntarDAO.ActualizarDescripcion(id_archivo, descripcion);
        }

        public static List<CatalogoArchivosDTO> ObtenerCatalogoPorTipoArchivo(long tipoArchivo)
        {
            var retorno = FormularioAdjuntarDAO.ObtenerListaCatalagoPorTipoArchivo(tipoArchivo).Select(a => new CatalogoArchivosDTO
            {
                id = a.id,
                descripcion = a.descripcion,
                nombre_archivo = a.nombre_archivo,
                link = a.link

            }).ToList();
            return retorno;
        }

        /// <summary>
        /// Returns the data-layer entities as they are, unlike VerificarArchivo, which maps the
        /// same list to ArchivoDTO.
        /// </summary>
        public static List<archivos> ObtenerListaArchivos()
        {
            return PermisoOperacionDatos.DAO.FormularioAdjuntarDAO.ObtenerListaArchivos();
        }

        public static List<ArchivoDTO> VerificarArchivo()
        {
            var retorno = PermisoOperacionDatos.DAO.FormularioAdjuntarDAO.ObtenerListaArchivos().Select(a => {
                return new ArchivoDTO
                {
                    id = a.id,
                    id_catalogo_archivos = a.id_catalogo_archivos,
                    md5 = a.md5,
                    nombre_archivo = a.nombre_archivo,
                    tamaño = a.tamaño.GetValueOrDefault(),
                    descripcion = a.descripcion,
                    id_persona = a.id_persona.GetValueOrDefault(),
                    id_registro = a.id_registro.GetValueOrDefault()
                }; }).ToList();
            return retorno;
        }
    }
}
