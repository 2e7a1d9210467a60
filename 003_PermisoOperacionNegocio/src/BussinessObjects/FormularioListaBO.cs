/*
 * Turns rows from FormularioListaDAO into DTOs for list-type form fields: headers (encabezados),
 * records (registros) with their values, nested records that hang under a header and a parent
 * record, combo item lists, and numeric totals. Each record DTO gets its values through a separate
 * ObtenerValores call, so listing records costs one extra data call per record. The summing
 * methods build on ObtenerRegistros, ObtenerRegistrosRecursivos and ObtenerEncabezados, read value
 * strings as decimals and add nothing for text that does not parse. Every member is static and the
 * class keeps no state of its own, so calls can come in any order.
 */
using System.Collections.Generic;
using System.Linq;
using PermisoOperacionDatos;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.DTO;

namespace PermisoOperacionNegocio.BussinessObjects
{
    public class FormularioListaBO
    {
        #region encabezados
        /// <summary>
        /// Obtiene los encabezados de un formulario de lista
        /// </summary>
        /// <param name="id_campo"></param>
        /// <returns></returns>
        public static List<ListaEncabezadoDTO> ObtenerEncabezados(long id_campo, bool visible = false)
        {
            // The numeric requerido and bloqueado flags become true only when they equal 1; any
            // other value gives false. Sorting happens after mapping, so callers get headers in
            // num_campo order whatever order the DAO returns them in.
            return FormularioListaDAO.ObtenerEncabezados(id_campo,visible)
                                           .Select(en => new ListaEncabezadoDTO()
                                           {
                                               id = en.id,
                                               id_campo = en.id_campo,
                                               id_encabezado = en.id_encabezado,
                                               Nombre = en.nombre_encabezado,
                                               tipo = en.tipo,
                                               id_campo_relacionado = en.id_campo_relacionado,
                                               requerido = en.requerido == 1,
                                               bloqueado = en.bloqueado == 1,
                                               num_campo = en.num_campo,
                                               titulo = en.titulo,
                                               descripcion = en.descripcion,
                                               num_campo_relacionado = en.num_campo_relacionado,
                                               ayuda = en.ayuda,
                                               alto = en.alto,
                                               id_campo_relacionado_2 = en.id_campo_relacionado_2,
                                               num_campo_relacionado_2 = en.num_campo_relacionado_2,
                                               aux = en.aux
                                           })
                                           .OrderBy(en => en.num_campo)
                                           .ToList();
        }
        /// <summary>
        /// Obtiene los encabezados recursivos de un formulario de lista (encabezado 2)
        /// </summary>
        /// <param name="id_encabezado"></param>
        /// <returns></returns>
        public static List<ListaEncabezadoDTO> ObtenerEncabezadosRecursivos(long id_encabezado, bool visible=false)
        {
            // Nested headers are mapped the same way as top-level ones and are also sorted by
            // num_campo before they are returned.
            return FormularioListaDAO.ObtenerEncabezadosRecursivos(id_encabezado)
                                           .Select(en => new ListaEncabezadoDTO()
                                           {
                                               id = en.id,
                                               id_campo = en.id_campo,
                                               Nombre = en.nombre_encabezado,
                                               tipo = en.tipo,
                                               id_campo_relacionado = en.id_campo_relacionado,
                                               requerido = en.requerido == 1,
                                               bloqueado = en.bloqueado == 1,
                                               num_campo = en.num_campo,
                                               titulo = en.titulo,
                                               descripcion = en.descripcion,
                                               num_campo_relacionado = en.num_campo_relacionado,
                                               ayuda = en.ayuda,
                                               alto = en.alto,
                                               id_campo_relacionado_2 = en.id_campo_relacionado_2,
                                               num_campo_relacionado_2 = en.num_campo_relacionado_2,
                                               aux = en.aux
                                           })
                                           .OrderBy(en => en.num_campo)
                                           .ToList();
        }
        #endregion
        #region registros
        public static long AgregarNuevoRegistro(long id_campo)
        {
            return FormularioListaDAO.AgregarRegistro(id_campo);
        }
        /// <summary>
        /// The new nested record is tied both to a nested header and to a parent record id, which
        /// is how ObtenerRegistrosRecursivos later finds it.
        /// </summary>
        public static long AgregarNuevoRegistroRecursivo(long id_encabezado, long id_registro)
        {
            return FormularioListaDAO.AgregarRegistroRecursivo(id_encabezado,id_registro);
        }
        public static void AgregarValores(long id_registro, string[] valores)
        {
            FormularioListaDAO.AgregarValores(id_registro, valores);
        }
        public static void EliminarRegistro(long id_registro)
        {
            FormularioListaDAO.EliminarRegistro(id_registro);
        }
        public static void EliminarRegistroRecursivo(long id_registro)
        {
            FormularioListaDAO.EliminarRegistroRecursivo(id_registro);
        }
        public static List<RegistroDTO> ObtenerRegistros(long id_campo)
        {
            // Values are loaded inside the projection, so each record triggers its own
            // ObtenerValores call: 20 records cost 21 DAO calls. The values keep the DAO's order
            // and are not sorted by num_campo, unlike ObtenerValoresRegistro.
            return FormularioListaDAO.ObtenerRegistros(id_campo)
                                      .Select(r => new RegistroDTO()
                                      {
                                          id = r.id,
                                          id_campo = r.id_campo,
                                          obligatorio = r.obligatorio == 1,
                                          valores = FormularioListaDAO.ObtenerValores(r.id)
                                                                        .Select(v => new ValorDTO()
                                                                        {
                                                                            id_registro = v.id_registro,
                                                                            num_campo = v.num_campo,
                                                                            valor = v.valor
                                                                        }).ToList()
                                      })
                                      .ToList();
        }
        public static List<PersonaCheckDTO> ObtenerRegistrosPersonaCheck(long id_campo)
        {
            return FormularioListaDAO.ObtenerRegistrosPersonaCheck(id_campo)
                                      .Select(r => new PersonaCheckDTO()
                                      {
                                          id_campo = r.id_campo,
                                          id_persona = r.id_persona
                                      })
                                      .ToList();
        }
        public static List<ValorDTO> ObtenerValoresporNumCampo(long id_campo, long num_campo)
        {
            return FormularioListaDAO.ObtenerValoresPorNumCampo(id_campo,num_campo)
                                      .Select(v => new ValorDTO()
                                                                        {
                                                                            id_registro = v.id_registro,
                                                                            num_campo = v.num_campo,
                                                                            valor = v.valor
                                                                        })
                                      .ToList();
        }
        public static List<RegistroDTO> ObtenerRegistrosPJ(long id_campo, string valor)
        {
            // Builds the same record shape as ObtenerRegistros, but the rows come from the DAO
            // lookup filtered by the given text value. It also loads values once per record.
            return FormularioListaDAO.ObtenerRegistroPJ(id_campo,valor)
                                      .Select(r => new RegistroDTO()
                                      {
                                          id = r.id,
                                          id_campo = r.id_campo,
                                          obligatorio = r.obligatorio == 1,
                                          valores = FormularioListaDAO.ObtenerValores(r.id)
                                                                        .Select(v => new ValorDTO()
                                                                        {
                                                                            id_registro = v.id_registro,
                                                                            num_campo = v.num_campo,
                                                                            valor = v.valor
                                                                        }).ToList()
                                      })
                                      .ToList();
        }
        public static RegistroDTO ObtenerRegistro(long id_registro)
        {
            // The record must exist, because r is dereferenced straight away with no check.
            var r = FormularioListaDAO.ObtenerRegistro(id_registro);

            return new RegistroDTO()
            {
                id = r.id,
                id_campo = r.id_campo,
                obligatorio = r.obligatorio == 1,
                valores = FormularioListaDAO.ObtenerValores(r.id)
                                              .Select(v => new ValorDTO()
                                              {
                                                  id_registro = v.id_registro,
                                                  num_campo = v.num_campo,
                                                  valor = v.valor
                                              }).ToList()
            };
        }
        public static List<RegistroDTO> ObtenerRegistrosRecursivos(long id_encabezado, long id_registro_padre)
        {
            // Returns the child records of one parent record under one nested header. Each child
            // loads its values in its own call, as in ObtenerRegistros.
            return FormularioListaDAO.ObtenerRegistrosRecursivos(id_encabezado, id_registro_padre)
                                      .Select(r => new RegistroDTO()
                                      {
                                          id = r.id,
                                          id_campo = r.id_campo,
                                          obligatorio = r.obligatorio == 1,
                                          valores = FormularioListaDAO.ObtenerValores(r.id)
                                                                        .Select(v => new ValorDTO()
                                                                        {
                                                                            id_registro = v.id_registro,
                                                                            num_campo = v.num_campo,
                                                                            valor = v.valor
                                                                        }).ToList()
                                      })
                                      .ToList();
        }
        #endregion
        #region extensiones
        public static List<ComboItem> ObtenerListaDeCamposRelacionados(long id_campo, long num_campo, bool no_aplica = true)
        {
            // Each item uses the record id as Value and the column's text as Text, so a selection
            // identifies the record and not the text.
            var ret = FormularioListaDAO.ObtenerListaColumna(id_campo, num_campo)
                                            .Select(c => new ComboItem() { Value = c.id_registro, Text = c.valor })
                                            .ToList();

            // no_aplica is true by default, so the placeholder is added unless the caller turns it
            // off. Its Value of 0 is how callers can tell a choice of "none" from a real record
            // id. Example: column values A and B give [0 "No Aplica", idA "A", idB "B"].
            if (no_aplica)
            {
                ret.Insert(0, new ComboItem() { Value = 0, Text = "No Aplica" });
            }

            return ret;
        }
        public static List<ComboItem> ObtenerListaDeCamposPorValor(long id_campo, long num_campo, string valor, bool no_aplica = true)
        {
            var ret = FormularioListaDAO.ObtenerListaColumnaValor(id_campo, num_campo, valor)
                                            .Select(c => new ComboItem() { Value = c.id_registro, Text = c.valor })
                                            .ToList();

            if (no_aplica)
            {
                // This placeholder has empty text instead of "No Aplica", but it still uses Value
                // 0 at index 0.
                ret.Insert(0, new ComboItem() { Value = 0, Text = "" });
            }

            return ret;
        }
        public static List<ComboItem> ObtenerListaDeCamposObras()
        {
            // Column 0 of three fixed list fields is joined in the order 188, 189, 192. No
            // placeholder is added and duplicate texts are kept.
            var ret = FormularioListaDAO.ObtenerListaColumna(188, 0)
                                          .Select(c => new ComboItem() { Value = c.id_registro, Text = c.valor })
                                          .ToList();

            ret.AddRange(FormularioListaDAO.ObtenerListaColumna(189, 0)
                                          .Select(c => new ComboItem() { Value = c.id_registro, Text = c.valor })
                                          .ToList());
            ret.AddRange(FormularioListaDAO.ObtenerListaColumna(192, 0)
                                          .Select(c => new ComboItem() { Value = c.id_registro, Text = c.valor })
                                          .ToList());

            return ret;
        }
        public static List<ComboItem> ObtenerListaRazonSocial()
        {
            // Reads column 0 of the fixed list field 96 and adds no placeholder item.
            return FormularioListaDAO.ObtenerListaColumna(96, 0)
                                          .Select(c => new ComboItem() { Value = c.id_registro, Text = c.valor })
                                          .ToList();
        }
        public static List<ValorDTO> ObtenerValoresRegistro(long id_registro)
        {
            // Unlike the record DTOs, these values are sorted by num_campo, so callers can rely on
            // column order.
            return FormularioListaDAO.ObtenerValores(id_registro)
                                      .Select(v => new ValorDTO()
                                      {
                                          id_registro = v.id_registro,
                                          num_campo = v.num_campo,
                                          valor = v.valor
                                      })
                                      .OrderBy(v => v.num_campo)
                                      .ToList();
        }
        public static void ActualizarValor(long id_registro, long num_campo, string valor)
        {
            FormularioListaDAO.ActualizarValor(id_registro, num_campo, valor);
        }
        public static string ObtenerValorCampoRelacionado(long id_registro, long num_campo)
        {
            return FormularioListaDAO.ObtenerValorCampoRelacionado(id_registro, num_campo);
        }

        public static void LimpiarRegistros()
        {
            // Takes no arguments, so the DAO alone decides which records are removed.
            FormularioListaDAO.LimpiarRegistros();
        }

        #endregion
        #region SumaListas
        public static decimal ObtenerSumaCampoLista(long id_campo, long num_campo)//sumar a la lista de cantida
        {
            // A field with no records, or with no parseable values, gives a total of 0.
            var ret = 0m;

            foreach (var registro in ObtenerRegistros(id_campo))
            {
                // Only the first value whose column is num_campo counts for each record. Records
                // that lack that column add nothing.
                var v = registro.valores.Where(x => x.num_campo == num_campo).FirstOrDefault();

                if (v != null)
                {
                    decimal valor;
                    // The TryParse result is ignored. On failure valor is set to 0, so text that
                    // does not parse adds nothing. Parsing follows the current culture, so whether
                    // "2.5" or "2,5" is read as two and a half depends on the thread's settings.
                    // Example: "10", "2.5" and "abc" add up to 12.5 under a culture that uses a
                    // point for decimals.
                    decimal.TryParse(v.valor, out valor);
                    ret += valor;
                }
            }

            return ret;
        }

        public static decimal ObtenerSumaCampoListaDeLista(long id_campo, long num_campo, long num_campo2)//sumar a la lista de cantida
        {
            var ret = 0m;

            foreach (var registro in ObtenerRegistros(id_campo))
            {
                // num_campo is used as a zero-based position in the headers list sorted by
                // num_campo, not as a num_campo value. Example: 2 picks the third header, and its
                // id becomes the nested header for the child lookup. A position past the end
                // throws ArgumentOutOfRangeException. The header list is fetched again for every
                // top-level record.
                foreach (var subregistro in ObtenerRegistrosRecursivos(ObtenerEncabezados(id_campo).ElementAt((int)num_campo).id, registro.id))
                {
                    var v = subregistro.valores.Where(x => x.num_campo == num_campo2).FirstOrDefault();
                    // valor is reset for each child, so a child without column num_campo2 adds 0
                    // and never carries over the previous child's number.
                    decimal valor = 0;
                    if (v != null)
                    {
                        decimal.TryParse(v.valor, out valor);
                    }
                    ret += valor;
                }
            }

            return ret;
        }

        public static decimal ObtenerSumaRegistroLista(long idRegistro, long idEncabezado, long numCampo)
        {
            var ret = 0m;

            // This is the single-record version of ObtenerSumaCampoListaDeLista: the caller passes
            // the nested header id directly, and only the children of idRegistro are added up.
            foreach (var subregistro in ObtenerRegistrosRecursivos(idEncabezado, idRegistro))
            {
                var v = subregistro.valores.Where(x => x.num_campo == numCampo).FirstOrDefault();
                decimal valor = 0;
                if (v != null)
                {
                    decimal.TryParse(v.valor, out valor);
                }
                ret += valor;
            }

            return ret;
        }

        public static decimal ObtenerSumaCampoFiltrado(CampoFiltradoDTO cf)
        {
            var ret = 0m;

            foreach (var registro in ObtenerRegistros(cf.idCampo))
            {
                var v = registro.valores.Where(x => x.num_campo == cf.columnaFiltro).FirstOrDefault();

                // The filter uses exact, case-sensitive string equality on the first value in
                // columnaFiltro. Records without that column are skipped. Example: rows (A, 5),
                // (B, 3) and (A, "x") with filtro "A" give 5.
                if (v != null && v.valor == cf.filtro)
                {
                    var vsuma = registro.valores.Where(x => x.num_campo == cf.columnaSuma).FirstOrDefault();

                    if (vsuma != null)
                    {
                        decimal valor;
                        // As in the other sums, a value that does not parse adds 0 because
                        // TryParse sets valor to 0 when it fails.
                        decimal.TryParse(vsuma.valor, out valor);
                        ret += valor;
                    }

                }
            }

            return ret;
        }
        #endregion
    }
}
