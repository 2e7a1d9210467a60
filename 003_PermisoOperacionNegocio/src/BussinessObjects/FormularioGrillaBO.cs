/*
 * Business-layer wrapper over FormularioGrillaDAO that turns its data rows into the DTOs used by
 * callers. Each static method makes one or a few DAO calls and then maps the rows, sorts field
 * lists or parses stored text into numbers. The field mappings turn the integer requerido flag
 * into a bool, and they differ in which extra columns they copy. The class has no fields, so no
 * state is kept between calls and no call order is needed. The save methods write one value per
 * DAO call.
 */
using PermisoOperacionDatos;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionNegocio.BussinessObjects
{
    public class FormularioGrillaBO
    {
        /// <summary>
        /// Maps each form field row to a CampoDTO and sorts by orden, then by id, so that fields
        /// sharing an orden still come out in a fixed order. requerido becomes true only when the
        /// stored value is exactly 1; for example 0 or 2 both become false. Only this mapping
        /// copies bloquear_campos and aux, and it leaves condiciones_especiales unset.
        /// </summary>
        public static List<CampoDTO> ObtenerCampos(int NumeroFormulario, string CondicionesEspeciales, bool renovante = false)
        {
            
            return
                 FormularioGrillaDAO.ObtenerFormulario(NumeroFormulario, CondicionesEspeciales, renovante)
                 .Select(f => new CampoDTO()
                 {
                     descripcion = f.descripcion
                     ,
                     id = f.id
                     ,
                     nombre_tipo = f.nombre_tipo
                     ,
                     numero_formulario = f.numero_formulario
                                      ,
                     tipo_dato = f.tipo_dato
                                      ,
                     valor = f.valor,
                     orden = f.orden,
                     titulo = f.titulo,
                     subtitulo = f.subtitulo
                                      ,
                     id_campo_relacionado = f.id_campo_relacionado
                     ,
                     num_campo = f.num_columna,
                     requerido = f.requerido == 1,
                     ayuda = f.ayuda,
                     alto = f.alto,
                     id_archivo = f.id_archivo,
                     tamaño = f.tamaño
                     ,
                     id_campo_relacionado_2 = f.id_campo_relacionado_2,
                     num_campo_relacionado_2 = f.num_campo_relacionado_2,
                     bloquearcampos = f.bloquear_campos,
                     aux = f.aux

                     
                 })
                 .OrderBy(c => c.orden).ThenBy(c => c.id)
                 .ToList();

           

        }

        /// <summary>
        /// Passes the DAO's form count through unchanged.
        /// </summary>
        public static int ObtenerCantidadFormularios()
        {
             
            return FormularioGrillaDAO.ObtenerCantidadFormularios();

        }

        /// <summary>
        /// Passes the DAO's saved-form count through unchanged.
        /// </summary>
        public static int ObtenerFormulariosGrabados()
        {
            
             return FormularioGrillaDAO.ObtenerFormulariosGrabados();

        }

        /// <summary>
        /// Copies only the form number and its state from the DAO row.
        /// </summary>
        public static EstadoFormularioDTO ObtenerEstadoFormulario(long numero_formulario) {
            var f = FormularioGrillaDAO.ObtenerEstadoFormulario(numero_formulario);
            return new EstadoFormularioDTO()
            {
                numero_formulario = f.numero_formulario,
                estado = f.estado
            };
        }

        /// <summary>
        /// Uses the same field mapping as ObtenerCampos but without bloquearcampos and aux. The
        /// list is ordered by form number first, so the required fields of several forms come out
        /// grouped by form and then by orden and id.
        /// </summary>
        public static List<CampoDTO> ObtenerCamposRequeridos(long num_formulario)
        {

            return
                 FormularioGrillaDAO.ObtenerCamposRequeridos(num_formulario)
                 .Select(f => new CampoDTO()
                 {
                     descripcion = f.descripcion
                     ,
                     id = f.id
                     ,
                     nombre_tipo = f.nombre_tipo
                     ,
                     numero_formulario = f.numero_formulario
                                      ,
                     tipo_dato = f.tipo_dato
                                      ,
                     valor = f.valor,
                     orden = f.orden,
                     titulo = f.titulo,
                     subtitulo = f.subtitulo
                                      ,
                     id_campo_relacionado = f.id_campo_relacionado
                     ,
                     num_campo = f.num_columna,
                     requerido = f.requerido == 1,
                     ayuda = f.ayuda,
                     alto = f.alto,
                     id_archivo = f.id_archivo,
                     tamaño = f.tamaño
                     ,
                     id_campo_relacionado_2 = f.id_campo_relacionado_2,
                     num_campo_relacionado_2 = f.num_campo_relacionado_2
                 })
                 .OrderBy(c => c.numero_formulario).ThenBy(c => c.orden).ThenBy(c => c.id)
                 .ToList();

           

        }

        /// <summary>
        /// Maps a single field by id. This is the only mapping that copies condiciones_especiales,
        /// and it omits bloquearcampos and aux.
        /// </summary>
        public static CampoDTO ObtenerCampo(long id_campo) {

            var f = FormularioGrillaDAO.ObtenerCampo(id_campo);
            return new CampoDTO()
                         {
                             descripcion = f.descripcion
                             ,
                             id = f.id
                             ,
                             nombre_tipo = f.nombre_tipo
                             ,
                             numero_formulario = f.numero_formulario
                                              ,
                             tipo_dato = f.tipo_dato
                                              ,
                             valor = f.valor,
                             orden = f.orden,
                             titulo = f.titulo,
                             subtitulo = f.subtitulo
                                              ,
                             id_campo_relacionado = f.id_campo_relacionado
                             ,
                             num_campo = f.num_columna,
                             requerido = f.requerido == 1,
                             ayuda = f.ayuda,
                             alto = f.alto,
                             id_archivo = f.id_archivo,
                             tamaño = f.tamaño
                             ,
                             id_campo_relacionado_2 = f.id_campo_relacionado_2,
                             num_campo_relacionado_2 = f.num_campo_relacionado_2,
                             condiciones_especiales = f.condiciones_especiales
                         };

        }

        /// <summary>
        /// Keeps form titles in the order the DAO returns them, since no sort is applied.
        /// </summary>
        public static List<TituloFormularioDTO> ObtenerTitulosFormulario()
        {
            var titulos = FormularioGrillaDAO.ObtenerFormularios();
            return titulos.Select(f => new TituloFormularioDTO() { id = f.id, titulo= f.titulo, numero_formulario= f.numero_formulario }).ToList();
        }

        /// <summary>
        /// Returns the subtitles for one title id, mapped and left in DAO order.
        /// </summary>
        public static List<SubtituloFormularioDTO> ObtenerSubTitulosFormulario(long id_titulo_formulario)
        {
            var subtitulos = FormularioGrillaDAO.ObtenerSubtitulosFormularios(id_titulo_formulario);
            return subtitulos.Select(f => new SubtituloFormularioDTO() { id = f.id, nombre = f.nombre, numero_formulario = f.numero_formulario, id_titulo_formulario = f.id_titulo_formulario }).ToList();
        }

        /// <summary>
        /// Same mapping as ObtenerSubTitulosFormulario but across all titles.
        /// </summary>
        public static List<SubtituloFormularioDTO> ObtenerTodosSubTitulosFormulario()
        {
            var subtitulos = FormularioGrillaDAO.ObtenerTodosSubtitulosFormularios();
            return subtitulos.Select(f => new SubtituloFormularioDTO() { id = f.id, nombre = f.nombre, numero_formulario = f.numero_formulario, id_titulo_formulario = f.id_titulo_formulario }).ToList();
        }

        /// <summary>
        /// Writes each field's valor by its id with a separate DAO call, in list order. An empty
        /// list makes no calls.
        /// </summary>
        public static void GuardarFormularioSimple(List<CampoDTO> campos) {
            foreach (var c in campos)
            {
               FormularioGrillaDAO.GuardarValor(c.id, c.valor);
            }
        }
        /// <summary>
        /// Stores each form's completion state with one DAO call per entry, in list order.
        /// </summary>
        public static void GuardarFormularioCompletado(List<EstadoFormularioDTO> campos)
        {
            foreach (var c in campos)
            {
                FormularioGrillaDAO.GuardarValorCompletado(c.numero_formulario, c.estado);
            }
        }

        /// <summary>
        /// Maps the DAO's num_key column onto the DTO's key property.
        /// </summary>
        public static List<DominioDTO> ObtenerDominio(long num_key)
        {
            var dominios = FormularioGrillaDAO.ObtenerDominio(num_key);
            return dominios.Select(d => new DominioDTO() { id = d.id ,key=d.num_key,value=d.value}).ToList();
        }

        /// <summary>
        /// Builds one text line per attached file as "id) name". For example, ids 3 and 7 named
        /// a.pdf and b.doc give "3) a.pdf" and "7) b.doc" joined by Environment.NewLine. No files
        /// give an empty string. The field id is passed as a string here, unlike the long ids
        /// elsewhere.
        /// </summary>
        public static string ObtenerListaDeArchivosPorCampo(string id_campo)
        {
            var archivos = FormularioGrillaDAO.ObtenerArchivosPorCampo(id_campo);
            var nombres = archivos.Select(a => a.id + ") " + a.nombre_archivo).ToList();

            return string.Join(Environment.NewLine, nombres);
        }
        /// <summary>
        /// Reads the field's stored text and returns it as a long. TryParse leaves 0 when the text
        /// is null or not an integer, so "42" gives 42 but "12a" gives 0.
        /// </summary>
        public static long ObtenerValorLong(long id_campo)
        {
            var val = FormularioGrillaDAO.ObtenerCampo(id_campo).valor;
            long valor = 0;
            long.TryParse(val, out valor);
            return valor;
        }
        /// <summary>
        /// Same as ObtenerValorLong but for decimals. Decimal.TryParse uses the current culture, so
        /// whether "1,5" or "1.5" parses depends on it, and any failure gives 0.
        /// </summary>
        public static Decimal ObtenerValorDecimal(long id_campo)
        {
            var val = FormularioGrillaDAO.ObtenerCampo(id_campo).valor;
            Decimal valor = 0;
            Decimal.TryParse(val, out valor);
            return valor;
        }

        /// <summary>
        /// Passes the DAO's list of form numbers through unchanged.
        /// </summary>
        public static List<long> ObtenerNumerosDeFormulario()
        {
            return FormularioGrillaDAO.ObtenerNumerosDeFormulario();

        }

    }
}
