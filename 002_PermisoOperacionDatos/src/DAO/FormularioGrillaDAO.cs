/*
 * Data access for the permit forms: each method opens its own PermisoOperacionEntities context and
 * disposes it before returning, so no state is shared between calls. Field rows (campos) are read
 * per form number and narrowed by a special-condition value and a renewal flag. Stored values are
 * written back one field at a time. Form status rows are read, counted and updated, and titles,
 * subtitles, domain lists and files linked to a field are also served.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PermisoOperacionDatos.DAO
{
    public class FormularioGrillaDAO
    {
        /// <summary>
        /// Returns the fields of one form, keeping those with no condition or whose condition
        /// matches, then filtering by the renewal flag in memory after the query runs.
        /// </summary>
        public static List<campos> ObtenerFormulario(int num_formulario, string CondicionesEspeciales, bool renovante)
        {
            var comuna = "";
            // Only form 11 remaps the condition. For example, "Arica" or "Viña del Mar" becomes
            // "AricaViñadelMar", and any other value becomes "TODAS". For every other form, comuna
            // stays empty, and the raw CondicionesEspeciales is compared instead.
            if (num_formulario == 11)
            {
                if (CondicionesEspeciales == "Arica"
                    || CondicionesEspeciales == "Viña del Mar")
                {
                    comuna = "AricaViñadelMar";
                }
                else if (CondicionesEspeciales != "Arica"
                        || CondicionesEspeciales != "Viña del Mar")
                {
                    comuna = "TODAS";
                }
            }
            using (var db = new PermisoOperacionEntities())
            {
                // Rows whose condition is null or empty apply to every commune, so they are always
                // included alongside the matching ones.
                var lcampos = db.campos.Where(c => c.numero_formulario == num_formulario 
                                                && (c.condiciones_especiales == null 
                                                || c.condiciones_especiales == "" 
                                                || c.condiciones_especiales == 
                                                  (comuna == "" ? CondicionesEspeciales : comuna))).ToList();


                // A non-renewing request drops rows marked renovante 1, and a renewing one drops
                // rows marked 2. Rows with any other value, such as 0, appear in both cases.
                if (!renovante)
                {
                    lcampos = lcampos.Where(lc => lc.renovante != 1).ToList();
                }
                else
                {
                    lcampos = lcampos.Where(lc => lc.renovante != 2).ToList();
                }

                return lcampos;
            }

        }
        public static int ObtenerCantidadFormularios()
        {
            var cantidadFormularios = 0;
            using (var db = new PermisoOperacionEntities())
            {
                // All status rows are loaded before counting, so the result is the total number of
                // form status records.
                cantidadFormularios = db.estado_formulario.ToList().Count();

            }
            return cantidadFormularios;
        }
        public static int ObtenerFormulariosGrabados()
        {
            using (var db = new PermisoOperacionEntities())
            {
                // Counts only the status rows whose estado is "S", the value
                // GuardarValorCompletado would have to write for a form to be counted here.
                var coutGuardados = db.estado_formulario
                    .Where(c => c.estado == "S").ToList().Count();
                return coutGuardados;

            }
        }


        public static estado_formulario ObtenerEstadoFormulario(long numero_formulario)
        {
            using (var db = new PermisoOperacionEntities())
            {
                // Yields null when the form has no status row, so callers must handle that case.
                var oestado_formulario = db.estado_formulario
                    .Where(c => c.numero_formulario == numero_formulario)
                    .FirstOrDefault();

                return oestado_formulario;
            }
        }

        /// <summary>
        /// Returns only fields flagged requerido == 1 for the given form. Form 11 adds the commune
        /// filter, and every other form, including 14, filters on form number alone.
        /// </summary>
        public static List<campos> ObtenerCamposRequeridos(long num_formulario)
        {
            long numero_formulario = num_formulario;
            string comuna = "";
            // The condition text is the stored value of the field whose id is 5. It is read before
            // the switch, so the lookup happens for every form number.
            string CondicionesEspeciales = FormularioGrillaDAO.ObtenerCampo(5).valor;
            switch (numero_formulario)
            {
                case 14:
                    {
                        using (var db = new PermisoOperacionEntities())
                        {
                            return db.campos
                            .Where(c => c.requerido == 1
                                && c.numero_formulario == numero_formulario)
                            .ToList();
                        }
                    }
                // As in ObtenerFormulario, form 11 takes the fields with no condition and those
                // whose condition matches the remapped commune.
                case 11:
                    {
                        if (CondicionesEspeciales == "Arica"
                            || CondicionesEspeciales == "Viña del Mar")
                        {
                            comuna = "AricaViñadelMar";
                        }
                        else if (CondicionesEspeciales != "Arica"
                                || CondicionesEspeciales != "Viña del Mar")
                        {
                            comuna = "TODAS";
                        }

                        using (var db = new PermisoOperacionEntities())
                        {
                            return db.campos
                       .Where(c => c.requerido == 1 && c.numero_formulario == numero_formulario && (c.condiciones_especiales == null
                       || c.condiciones_especiales == "" || c.condiciones_especiales == comuna)).ToList();
                        }
                    }
                default:
                    {
                        using (var db = new PermisoOperacionEntities())
                        {
                            return db.campos
                       .Where(c => c.requerido == 1
                        && c.numero_formulario == numero_formulario).ToList();
                        }
                    }
            }
        }

        /// <summary>
        /// Returns null when no field has that id.
        /// </summary>
        public static campos ObtenerCampo(long id_campo)
        {

            using (var db = new PermisoOperacionEntities())
            {
                return db.campos.Where(c => c.id == id_campo).FirstOrDefault();
            }

        }

        public static List<titulo_formulario> ObtenerFormularios()
        {
            using (var db = new PermisoOperacionEntities())
            {
                return db.titulo_formulario.ToList();
            }
        }
        public static List<subtitulo_formulario> ObtenerSubtitulosFormularios(long id_titulo_formulario)
        {
            using (var db = new PermisoOperacionEntities())
            {
                // Only subtitles belonging to the given title are returned.
                // ObtenerTodosSubtitulosFormularios returns them unfiltered.
                return db.subtitulo_formulario.Where(s => s.id_titulo_formulario == id_titulo_formulario).ToList();
            }
        }
        public static List<subtitulo_formulario> ObtenerTodosSubtitulosFormularios()
        {
            using (var db = new PermisoOperacionEntities())
            {
                return db.subtitulo_formulario.ToList();
            }
        }

        /// <summary>
        /// Overwrites the stored value of one field and saves at once. An unknown id leaves the
        /// database untouched without raising an error.
        /// </summary>
        public static void GuardarValor(long id, string valor)
        {
            using (var db = new PermisoOperacionEntities())
            {
                var campoSeleccionado = db.campos.Where(ca => ca.id == id).FirstOrDefault();
                if (campoSeleccionado == null) return;

                campoSeleccionado.valor = valor;
                db.SaveChanges();

            }
        }

        /// <summary>
        /// Sets the status text of a form. A form without a status row is silently skipped, so no
        /// row is ever created here.
        /// </summary>
        public static void GuardarValorCompletado(long numero_formulario, string estado)
        {
            using (var db = new PermisoOperacionEntities())
            {
                var estadoFormulario = db.estado_formulario
                    .Where(ca => ca.numero_formulario == numero_formulario).FirstOrDefault();
                if (estadoFormulario == null) return;

                estadoFormulario.estado = estado;
                db.SaveChanges();

            }
        }

        public static List<dominio> ObtenerDominio(long num_key)
        {
            using (var db = new PermisoOperacionEntities())
            {
                return db.dominio.Where(d => d.num_key == num_key).ToList();
            }
        }

        public static List<catalogo_archivos> ObtenerArchivosPorCampo(string id_campo)
        {
            using (var db = new PermisoOperacionEntities())
            {
                // The link rows are materialised first, so GetValueOrDefault runs in memory. A
                // link with a null document id turns into 0, and it then matches only a file whose
                // id is 0.
                var idsDocumentos = db.campo_documento.Where(cd => cd.id_campo == id_campo).ToList()
                    .Select(cd => cd.id_documento.GetValueOrDefault()).ToList();
                // Contains on the in-memory id list becomes a set-membership filter in the query.
                // An empty list returns no files.
                return db.catalogo_archivos.Where(a => idsDocumentos.Contains(a.id)).ToList();
            }
        }

        public static List<long> ObtenerNumerosDeFormulario()
        {
            using (var db = new PermisoOperacionEntities())
            {
                // Only form numbers from 1 to 14 that actually have fields are listed, each once
                // and in ascending order.
                var numeros_formulario = db.campos.Where(v => v.numero_formulario > 0 && v.numero_formulario < 15)
                    .Select(v => v.numero_formulario).Distinct().OrderBy(v => v).ToList();

                return numeros_formulario;
            }
        }
    }
}
