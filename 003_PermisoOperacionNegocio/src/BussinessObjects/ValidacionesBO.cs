/*
 * Checks a permit form's stored data and returns human-readable observation messages.
 * ObtenerValidacionesDeCamposRequeridos reports required fields left empty.
 * ObtenerObservacionesValidaciones loads rule records and runs each through Validar, which returns
 * the rule's message when the described condition holds and null when it does not. Validar chooses
 * a comparison by the rule's tipo and operador, reads values through FormularioGrillaBO and
 * FormularioListaBO, and passes list and sum work to the private helpers. Shareholder percentage
 * checks from PersonaBO are appended for some form numbers, and ObtenerValidacionesArchivos
 * separately lists attachments missing on disk.
 */
using Microsoft.ClearScript.V8;
using PermisoOperacionDatos;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PermisoOperacionNegocio.BussinessObjects
{
    /// <summary>
    /// Holds no state; every member is static and reads the current form data at call time, so
    /// results reflect whatever the data layer returns at that moment.
    /// </summary>
    public class ValidacionesBO
    {
        /// <summary>
        /// Walks the required fields returned for the form number and adds one message per field
        /// that counts as not entered. The form number is passed through unchanged. Returns an
        /// empty list when nothing is missing.
        /// </summary>
        public static List<string> ObtenerValidacionesDeCamposRequeridos(long num_formulario = 0)
        {
            var result = new List<string>();
            var campos_requeridos = FormularioGrillaBO.ObtenerCamposRequeridos(num_formulario);

            foreach (var campo in campos_requeridos)
            {
                // Both list kinds count as entered only when the list has at least one row,
                // whatever the field's own valor text holds.
                if (campo.tipo_dato == "lista" || campo.tipo_dato == "lista_dos")
                {
                    var registros = FormularioListaBO.ObtenerRegistros(campo.id);
                    if (registros.Count == 0)
                    {
                        result.Add("El campo \"" + campo.nombre_tipo + "\" no fue ingresado.");
                    }
                }
                else if(campo.tipo_dato== "lista_accionistas")
                {
                    // Shareholder lists use a different lookup, so a list with persons but none
                    // returned by that lookup still counts as missing.
                    var registros = FormularioListaBO.ObtenerRegistrosPersonaCheck(campo.id);
                    if (registros.Count == 0)
                    {
                        result.Add("El campo \"" + campo.nombre_tipo + "\" no fue ingresado.");
                    }
                }
                else
                {

                    // Whitespace-only text counts as not entered, as does null.
                    if (String.IsNullOrWhiteSpace(campo.valor))
                    {
                        result.Add("El campo \"" + campo.nombre_tipo + "\" no fue ingresado.");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Evaluates every rule for the form independently and collects the messages of those that
        /// fire. One rule that throws does not stop the others.
        /// </summary>
        public static List<string> ObtenerObservacionesValidaciones(long num_formulario = 0)
        {
            var result = new List<string>();
            var validaciones = ValidacionesDAO.ObtenerValidacionesRequeridas(num_formulario);

            foreach (var validacion in validaciones)
            {
                var observacion = "";
                try
                {
                    observacion = Validar(validacion);
                }
                catch (Exception e)
                {
                    // The rule id, exception message and full stack trace all go into the returned
                    // list, next to ordinary observations.
                    observacion = "Ocurrió un error en la validacion n° [" + validacion.id.ToString() + "] : " + e.Message + Environment.NewLine + e.StackTrace;
                }
                // Null means the rule did not fire; a rule whose message is an empty string still
                // adds an empty entry.
                if (observacion != null)
                {
                    result.Add(observacion);
                }
            }

            // These shareholder checks are not rule records; they run only for this form number or
            // when 0 is passed.
            if (num_formulario == 4 || num_formulario == 0)
            {
                result.AddRange(ObtenerValidacionesAccionistas());
            }

            return result;
        }

        /// <summary>
        /// Returns v.mensaje when the rule's condition is true and null otherwise. It reads the
        /// first field from v.campo, checks a linked prerequisite rule, then branches on tipo:
        /// "script", "valor" (field against a literal), or anything else (field against a second
        /// field or a set of fields). An operator or tipo with no matching branch ends in null.
        /// </summary>
        private static string Validar(validaciones v)
        {
            if (v == null)
            {
                return null;
            }
            long id_campo = 0;
            // Only the first comma entry counts, and in "id-n" form only the id. For example
            // "15-3,20" becomes "15-3" and then "15". A null campo gives "", so the id stays 0.
            var lcampo_str = v.campo == null ? "" : v.campo.Split(',')[0];
            if (lcampo_str.Contains("-"))
            {
                lcampo_str = lcampo_str.Split('-')[0];
            }
            // On failure TryParse sets id_campo to 0, which leaves campo null below.
            long.TryParse(lcampo_str, out id_campo);


            var campo = id_campo == 0 ? null : FormularioGrillaBO.ObtenerCampo(id_campo);

            // A linked rule acts as a precondition: it goes through this same method, so linked
            // rules chain, and this rule is skipped unless the linked one fires with a non-empty
            // message.
            if (v.id_validacion_adicional != null && v.id_validacion_adicional != 0)
            {
                if (string.IsNullOrEmpty(Validar(ValidacionesDAO.ObtenerValidacion(v.id_validacion_adicional ?? 0))))
                {
                    return null;
                }


            }

            // Only the fecha_vs_fecha branch reads this value.
            var condiciones_especiales = campo == null ? "" : campo.condiciones_especiales;
            // For script rules the operador column carries the script text. The message is
            // returned unless the script's result equals false.
            if (v.tipo == "script")
            {
                var result=ValidacionScriptUtils.getInstance.ExecuteScript(v.operador);
                if (result == false)
                {
                    return null;
                }
                return v.mensaje;

            }
            // Compares the field with the literal in v.valor, numerically when both parse as whole
            // numbers.
            if (v.tipo == "valor")
            {
                long ValorLong;
                // Text that is not a whole number, such as "12.5", leaves this null.
                var valorCampoLong = long.TryParse(campo.valor, out ValorLong) ? (long?)ValorLong : null;

                // ValorLong is reused as the out target; the field's value was already captured in
                // valorCampoLong.
                var valor1Long = long.TryParse(v.valor, out ValorLong) ? (long?)ValorLong : null;

                // For list fields the compared quantity becomes the row count. For example, three
                // rows with operator ">" and valor "2" give 3 > 2, so the message is returned.
                if (campo.tipo_dato == "lista" || campo.tipo_dato == "lista_dos")
                {
                    valorCampoLong = FormularioListaBO.ObtenerRegistros(campo.id).Count;
                }
                else if(campo.tipo_dato == "lista_accionistas")
                {
                    valorCampoLong = PersonaBO.ObtenerTodosLosChecks(campo.id).Count;
                }

                // A numeric rule value compares numbers; otherwise the texts are compared with
                // ordinal, case-sensitive string equality. If the rule value is numeric and the
                // field is not, null != 5 holds and the rule does not fire.
                if (v.operador == "=")
                {
                    if (valor1Long != null)
                    {
                        if (valorCampoLong != valor1Long)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        if (v.valor != campo.valor)
                        {
                            return null;
                        }
                    }
                    return v.mensaje;
                }
                // Mirrors "=": fires when the numbers, or else the texts, differ.
                if (v.operador == "!=")
                {
                    if (valor1Long != null)
                    {
                        if (valorCampoLong == valor1Long)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        if (v.valor == campo.valor)
                        {
                            return null;
                        }
                    }
                    return v.mensaje;
                }
                // These comparisons use lifted nullable operators, so if either side did not parse
                // the comparison is false and the rule returns null.
                if (v.operador == ">")
                {
                    if (!(valorCampoLong > valor1Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                if (v.operador == "<")
                {
                    if (!(valorCampoLong < valor1Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                if (v.operador == ">=")
                {
                    if (!(valorCampoLong >= valor1Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                if (v.operador == "<=")
                {
                    if (!(valorCampoLong <= valor1Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                if (v.operador.StartsWith("num_campo"))
                {
                    // The suffix after the operator prefix is the comparison itself. For example,
                    // "num_campo>=" compares column num_campo of each list row with the rule
                    // value, and it fires when any single row matches. A rule value that is not a
                    // number goes as 0, since "num_campo=" compares the texts.
                    if (!ValidarNumeroCampo(v.valor, valor1Long.GetValueOrDefault(), v.operador.Replace("num_campo", ""), campo.id, (long)v.num_campo))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // The sum of column num_campo across the list's rows is compared with the rule
                // value. The nullable is cast directly, so a non-numeric rule value throws here
                // and ends up as an error observation in ObtenerObservacionesValidaciones.
                if (v.operador.StartsWith("sum_num_campo"))
                {
                    if (!ValidarSumNumeroCampo(v.valor, (long)valor1Long, v.operador.Replace("sum_num_campo", ""), campo.id, (long)v.num_campo))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // Acts only for fields whose special condition equals this literal and whose value
                // is non-empty; other cases fall through to the final null.
                if (v.operador.StartsWith("fecha_vs_fecha"))
                {
                    //VALIDACION ARICA-VIÑA
                    if (condiciones_especiales == "AricaViñadelMar" && !string.IsNullOrEmpty(campo.valor))
                    {
                        var fecha_campo = Convert.ToDateTime(campo.valor);
                        // Both texts are converted with the current culture's date parsing. The
                        // message is returned only when the field's date is strictly later than
                        // the rule's date.
                        if (fecha_campo <= Convert.ToDateTime(v.valor))
                        {
                            return null;
                        }
                        return v.mensaje;
                    }

                }

            }
            else
            {
                // The two-field branch: the second field comes from the first entry of v.campos,
                // parsed the same way as v.campo. Operators that take sets of fields still read
                // the full v.campos string later.
                long id_campo_2 = 0;
                var lcampos_str = v.campos.Split(',')[0];
                if (lcampos_str.Contains("-"))
                {
                    lcampos_str = lcampos_str.Split('-')[0];
                }
                long.TryParse(lcampos_str, out id_campo_2);
                var campo_2 = FormularioGrillaBO.ObtenerCampo(id_campo_2);


                long ValorLong;
                var valorCampoLong = long.TryParse(campo.valor, out ValorLong) ? (long?)ValorLong : null;

                var valorCampo2Long = long.TryParse(campo_2.valor, out ValorLong) ? (long?)ValorLong : null;


                // Only the first field's type decides whether both sides switch to row counts;
                // shareholder lists keep their parsed values here.
                if (campo.tipo_dato == "lista" || campo.tipo_dato == "lista_dos")
                {
                    valorCampoLong = FormularioListaBO.ObtenerRegistros(campo.id).Count;
                    valorCampo2Long = FormularioListaBO.ObtenerRegistros(campo_2.id).Count;
                }
                // Both paths compare the raw texts, so "05" and "5" count as unequal even when
                // both parse as numbers.
                if (v.operador == "=")
                {
                    if (valorCampoLong != null)
                    {
                        if (campo.valor != campo_2.valor)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        if (campo_2.valor != campo.valor)
                        {
                            return null;
                        }
                    }
                    return v.mensaje;
                }
                // Text comparison only; the parsed numbers are not used.
                if (v.operador == "!=")
                {
                    if (campo.valor == campo_2.valor)
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                // As in the literal branch, a side that did not parse makes the comparison false,
                // so the rule does not fire.
                if (v.operador == ">")
                {
                    if (!(valorCampoLong > valorCampo2Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                if (v.operador == "<")
                {
                    if (!(valorCampoLong < valorCampo2Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                if (v.operador == ">=")
                {
                    if (!(valorCampoLong >= valorCampo2Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                if (v.operador == "<=")
                {
                    if (!(valorCampoLong <= valorCampo2Long))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // Compares the first field's value with the sum of column num_campo in the second
                // field's list. Only ">", ">=", "<" and "<=" are handled; any other suffix makes
                // the helper return false. A null num_campo becomes 0.
                if (v.operador.StartsWith("campo_sum_lista"))
                {
                    if (!ValidacionCampoVsSumaLista(campo.id, campo_2.id, v.num_campo ?? 0, v.operador.Replace("campo_sum_lista", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // The whole v.campos string is summed, including the first entry that was also
                // used to load campo_2.
                if (v.operador.StartsWith("campo_sum_campos"))
                {
                    if (!ValidacionCampovsSuma(campo.id, v.campos, v.operador.Replace("campo_sum_campos", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                // Both sides use the entry format of ObtenerSumadeCampos, taken from v.campo and
                // v.campos.
                if (v.operador.StartsWith("sum_campos_vs_sum_campos"))
                {
                    if (!ValidacionSumavsSuma(v.campo, v.campos, v.operador.Replace("sum_campos_vs_sum_campos", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                // Here v.campos is a '-' separated list of column numbers summed per row of the
                // first field's list, and num_campo is the column that sum is compared with.
                if (v.operador.StartsWith("linea_sum_vs_campo"))
                {
                    if (!ValidarLineaSumNumCamposVsCampo(campo.id, v.campos, v.num_campo ?? 0, v.operador.Replace("linea_sum_vs_campo", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }
                // The rule value is the required percentage; text that is not a whole number
                // leaves it at 0.
                if (v.operador.StartsWith("porcentaje"))
                {
                    long PorcentajeLong = 0;
                    long.TryParse(v.valor, out PorcentajeLong);

                    if (!ValidacionPorcentaje(v.campo, v.campos, PorcentajeLong, v.operador.Replace("porcentaje", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // Counts rows across the '-' separated list ids in v.campos and compares that
                // count with the first field's value.
                if (v.operador.StartsWith("numero_registro_vs_campo"))
                {
                    if (!ValidacionNumerodeRegistrosVsCampo(v.campos, campo.id, v.operador.Replace("numero_registro_vs_campo", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // The operator suffix is passed on, but CalculoVsCampos compares only by
                // inequality.
                if (v.operador.StartsWith("calculo_vs_campo"))
                {
                    if (!CalculoVsCampos(campo.id, v.campos, v.operador.Replace("calculo_vs_campo", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // Fires when two rows of the list named in v.campos share a code; the suffix is
                // passed on but not read.
                if (v.operador.StartsWith("codigo_vs_codigo"))
                {
                    if (!codigosObras(campo.id, v.campos, v.operador.Replace("codigo_vs_codigo", "")))
                    {
                        return null;
                    }
                    return v.mensaje;
                }

                // This branch reads three fixed field ids rather than the rule's fields. v.mensaje
                // is expected to hold '|' separated parts, with part 1 used for the first case and
                // part 2 for the second.
                if (v.operador.StartsWith("contrato"))
                {
                    string[] str_split = v.mensaje.Split('|');
                    bool hay_observacion = false;

                    var campo_instrumento = FormularioGrillaBO.ObtenerCampo(80);
                    var campo_compra_venta = FormularioGrillaBO.ObtenerCampo(81);
                    var campo_promesa_compra_venta = FormularioGrillaBO.ObtenerCampo(82);

                    if (campo_instrumento.valor == "Contrato" && campo_compra_venta.valor.Trim() == "")
                    {
                        // The rule object's message is overwritten in memory. For example "a|b|c"
                        // with the first case true becomes "b".
                        v.mensaje = str_split[1];
                        hay_observacion = true;
                    }

                    if (campo_instrumento.valor == "Promesa" && campo_promesa_compra_venta.valor.Trim() == "")

                    {
                        // Parts were split before any overwrite, so this still reads the original
                        // part 2. If both cases hold, this message replaces the first.
                        v.mensaje = str_split[2];
                        hay_observacion = true;
                    }

                    if (!hay_observacion)
                    {
                        return null;

                    }

                    return v.mensaje;

                }
            }
            // Reached for operators with no branch and for the date rule when its special
            // condition does not apply.
            return null;
        }

        /// <summary>
        /// Returns true at the first row whose column num_campo meets the condition, and false for
        /// an empty list or when no row matches. "!=" and unknown operators never match. Row values
        /// parse as decimals, so "7.5" compares as 7.5; a row value that does not parse counts as 0
        /// for numeric operators. Example: column values "3" and "7" with "&gt;=" and 5 return true
        /// on the second row.
        /// </summary>
        private static bool ValidarNumeroCampo(string ValorOriginal, long ValorLong, string Operador, long id_campo_lista, long num_campo)
        {
            var registros = FormularioListaBO.ObtenerRegistros(id_campo_lista);
            foreach (var registro in registros)
            {
                // Each row is expected to hold a value for num_campo; valor.valor is read without
                // a null check.
                var valor = registro.valores.Where(v => v.num_campo == num_campo).FirstOrDefault();

                decimal valorFactor = Decimal.Zero;
                Decimal.TryParse(valor.valor, out valorFactor);

                if (Operador == "=")
                {
                    if (valor.valor == ValorOriginal)
                    {
                        return true;
                    }
                }
                else if (Operador == ">=")
                {
                    if (valorFactor >= ValorLong)
                    {
                        return true;
                    }
                }
                else if (Operador == ">")
                {
                    if (valorFactor > ValorLong)
                    {
                        return true;
                    }
                }
                else if (Operador == "<=")
                {
                    if (valorFactor <= ValorLong)
                    {
                        return true;
                    }
                }
                else if (Operador == "<")
                {
                    if (valorFactor < ValorLong)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For each row, sums the columns listed in num_campos and compares that sum with column
        /// num_campo of the same row, returning true at the first match. Example: num_campos "2-3"
        /// with row values 10 and 5 against 15 under "!=" does not match, so the next row is
        /// checked. An empty list returns false.
        /// </summary>
        private static bool ValidarLineaSumNumCamposVsCampo(long id_campo, string num_campos, long num_campo, string Operador)
        {
            var registros = FormularioListaBO.ObtenerRegistros(id_campo);

            // Convert.ToInt64 throws on a non-numeric part, and that exception reaches the catch
            // in ObtenerObservacionesValidaciones.
            var num_campo_arr = num_campos.Split('-').Select(v => Convert.ToInt64(v)).ToList();

            foreach (var registro in registros)
            {
                Decimal suma = Decimal.Zero;
                foreach (long nu_campo in num_campo_arr)
                {
                    Decimal valorFactor = Decimal.Zero;
                    Decimal.TryParse(registro.valores.Where(val => val.num_campo == nu_campo).FirstOrDefault().valor, out valorFactor);

                    suma += valorFactor;
                }


                Decimal valorFactor2 = Decimal.Zero;

                var campo2 = registro.valores.Where(val => val.num_campo == num_campo).FirstOrDefault();
                // A row missing the target column compares against 0.
                if (campo2 != null)
                {
                    Decimal.TryParse(campo2.valor, out valorFactor2);
                }


                if (Operador == "=")
                {
                    if (suma == valorFactor2)
                    {
                        return true;
                    }
                }
                else if (Operador == ">=")
                {
                    if (suma >= valorFactor2)
                    {
                        return true;
                    }
                }
                else if (Operador == ">")
                {
                    if (suma > valorFactor2)
                    {
                        return true;
                    }
                }
                else if (Operador == "<=")
                {
                    if (suma <= valorFactor2)
                    {
                        return true;
                    }
                }
                else if (Operador == "<")
                {
                    if (suma < valorFactor2)
                    {
                        return true;
                    }
                }
                else if (Operador == "!=")
                {
                    if (suma != valorFactor2)
                    {
                        return true;
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Compares a single list-column total with the rule value. Unlike the row-by-row helpers,
        /// "!=" is not handled and yields false.
        /// </summary>
        private static bool ValidarSumNumeroCampo(string ValorOriginal, long ValorLong, string Operador, long id_campo_lista, long num_campo)
        {
            var suma = FormularioListaBO.ObtenerSumaCampoLista(id_campo_lista, num_campo);

            if (Operador == "=")
            {
                if (suma == ValorLong)
                {
                    return true;
                }
            }
            else if (Operador == ">=")
            {
                if (suma >= ValorLong)
                {
                    return true;
                }
            }
            else if (Operador == "<=")
            {
                if (suma <= ValorLong)
                {
                    return true;
                }
            }
            else if (Operador == "<")
            {
                if (suma < ValorLong)
                {
                    return true;
                }
            }
            else if (Operador == ">")
            {
                if (suma > ValorLong)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Field value against a list-column total; "=" and "!=" are not handled and return false.
        /// </summary>
        private static bool ValidacionCampoVsSumaLista(long id_campo, long id_lista, long num_campo, string operador)
        {
            var suma = FormularioListaBO.ObtenerSumaCampoLista(id_lista, num_campo);
            var valorCampo = FormularioGrillaBO.ObtenerValorLong(id_campo);

            if (operador == ">")
            {
                return (valorCampo > suma);
            }
            if (operador == ">=")
            {
                return (valorCampo >= suma);
            }
            if (operador == "<")
            {
                return (valorCampo < suma);
            }
            if (operador == "<=")
            {
                return (valorCampo <= suma);
            }
            return false;
        }

        /// <summary>
        /// Field value against the total of a comma-separated set of entries; all six operators are
        /// handled.
        /// </summary>
        private static bool ValidacionCampovsSuma(long id_campo, string campos, string operador)
        {
            long valor = FormularioGrillaBO.ObtenerValorLong(id_campo);
            var suma = ObtenerSumadeCampos(campos);

            if (operador == ">")
            {
                return (valor > suma);
            }
            if (operador == ">=")
            {
                return (valor >= suma);
            }
            if (operador == "<")
            {
                return (valor < suma);
            }
            if (operador == "<=")
            {
                return (valor <= suma);
            }
            if (operador == "!=")
            {
                return (valor != suma);
            }
            if (operador == "=")
            {
                return (valor == suma);
            }
            return false;
        }

        /// <summary>
        /// Example: "10,12" against "20-3" compares the sum of fields 10 and 12 with the total of
        /// column 3 in list 20.
        /// </summary>
        private static bool ValidacionSumavsSuma(string campos1, string campos2, string operador)
        {
            var suma1 = ObtenerSumadeCampos(campos1);
            var suma2 = ObtenerSumadeCampos(campos2);

            if (operador == ">")
            {
                return (suma1 > suma2);
            }
            if (operador == ">=")
            {
                return (suma1 >= suma2);
            }
            if (operador == "<")
            {
                return (suma1 < suma2);
            }
            if (operador == "<=")
            {
                return (suma1 <= suma2);
            }
            if (operador == "!=")
            {
                return (suma1 != suma2);
            }
            if (operador == "=")
            {
                return (suma1 == suma2);
            }
            return false;
        }

        /// <summary>
        /// Example: campos "30-31" with 2 and 3 rows gives 5, which is then compared with the
        /// field's whole-number value.
        /// </summary>
        private static bool ValidacionNumerodeRegistrosVsCampo(string campos, long id_campo_2, string operador)
        {
            var numero_registros = ObtenerNumeroDeRegistros(campos);

            long valor = FormularioGrillaBO.ObtenerValorLong(id_campo_2);

            if (operador == ">")
            {
                return (numero_registros > valor);
            }
            if (operador == ">=")
            {
                return (numero_registros >= valor);
            }
            if (operador == "<")
            {
                return (numero_registros < valor);
            }
            if (operador == "<=")
            {
                return (numero_registros <= valor);
            }
            if (operador == "!=")
            {
                return (numero_registros != valor);
            }
            if (operador == "=")
            {
                return (numero_registros == valor);
            }
            return false;
        }

        /// <summary>
        /// Computes suma as a percentage of sumaTotal and compares it with a whole-number
        /// percentage. Example: 25 of 200 is 12.5, so "&gt;=" with 10 returns true.
        /// </summary>
        private static bool ValidacionPorcentaje(string Campos, string Campos_Total, long Porcentaje_requerido, string operador)
        {
            decimal suma = ObtenerSumadeCampos(Campos);
            decimal sumaTotal = ObtenerSumadeCampos(Campos_Total);

            // A zero total returns false for every operator, including "!=", so such a rule never
            // fires.
            if (sumaTotal == Decimal.Zero)
            {
                return false;
            }

            // Decimal division keeps the fraction, so 12.5 is not rounded before comparing.
            decimal porcentaje = (suma / sumaTotal) * 100;

            if (operador == ">")
            {
                return (porcentaje > Porcentaje_requerido);
            }
            if (operador == ">=")
            {
                return (porcentaje >= Porcentaje_requerido);
            }
            if (operador == "<")
            {
                return (porcentaje < Porcentaje_requerido);
            }
            if (operador == "<=")
            {
                return (porcentaje <= Porcentaje_requerido);
            }
            if (operador == "!=")
            {
                return (porcentaje != Porcentaje_requerido);
            }
            if (operador == "=")
            {
                return (porcentaje == Porcentaje_requerido);
            }
            return false;
        }

        /// <summary>
        /// Entries separated by commas. "id" adds a plain field's value. "id-n" adds column n of
        /// list id. "id-n*t" sums column t of the sub-records under column n of list id.
        /// Unparsable parts become 0. Because id_campo is shared across entries, a plain entry
        /// that fails to parse reuses the previous id.
        /// </summary>
        private static decimal ObtenerSumadeCampos(string campos)
        {
            decimal suma = 0;
            var campos_array = campos.Split(',');
            long id_campo = 0;

            foreach (var campostr in campos_array)
            {
                if (campostr.Contains("-"))
                {
                    //Sumando desde un campo de lista
                    long num_camp = 0;
                    var campos_desde_lista = campostr.Split('-');
                    long.TryParse(campos_desde_lista[0], out id_campo);

                    if (campos_desde_lista[1].Contains("*"))
                    {
                        var campos_lista_array = campos_desde_lista[1].Split('*');

                        long.TryParse(campos_lista_array[0], out num_camp);
                        long num_campo_sublista = 0;
                        long.TryParse(campos_lista_array[1], out num_campo_sublista);

                        suma += FormularioListaBO.ObtenerSumaCampoListaDeLista(id_campo, num_camp, num_campo_sublista);
                    }
                    else
                    {

                        long.TryParse(campos_desde_lista[1], out num_camp);
                        suma += FormularioListaBO.ObtenerSumaCampoLista(id_campo, num_camp);
                    }

                }
                else
                {
                    long.TryParse(campostr, out id_campo);
                    //Campo regular, sumarlo sin mas
                    suma += FormularioGrillaBO.ObtenerValorLong(id_campo);
                }
            }

            return suma;
        }

        /// <summary>
        /// Adds the row counts of each '-' separated list id. A part that does not parse is passed
        /// on as id 0.
        /// </summary>
        private static long ObtenerNumeroDeRegistros(string campos)
        {
            long result = 0;

            var campos_desde_lista = campos.Split('-');

            foreach (string camp in campos_desde_lista)
            {
                long id_campo_lista = 0;
                long.TryParse(camp, out id_campo_lista);

                result += FormularioListaBO.ObtenerRegistros(id_campo_lista).Count;

            }

            return result;
        }

        /// <summary>
        /// Pass-through to the data layer, with no filtering here.
        /// </summary>
        public static List<long> ObtenerNumerosDeFormulario()
        {
            return ValidacionesDAO.ObtenerNumerosDeFormulario();
        }

        /// <summary>
        /// First checks that the top-level absolute shares total at most 100, then runs the
        /// per-level checks for levels 1 to 6 in order. A total of exactly 100 passes.
        /// </summary>
        private static List<string> ObtenerValidacionesAccionistas()
        {
            List<string> results = new List<string>();

            var total_porcentaje = PersonaBO.ObtenerPersonasPorNivel(0, 1).Sum(a => a.porcentaje_absoluto);

            if (total_porcentaje > 100)
            {
                results.Add("En la sección 2.2.1, los porcentajes de los accionistas de la sociedad postulante suman mas del 100%.");
            }

            // The depth is fixed, so persons below level 6 are never checked as children.
            foreach (var nivel in new List<long>() { 1, 2, 3, 4, 5, 6 })
            {

                results.AddRange(ObtenerValidacionesAccionistasPorNivel(nivel));
            }

            return results;
        }

        /// <summary>
        /// For each tipo_persona 2 person one level up, loads the persons listed under it at this
        /// level and checks three things: enough share but no children, children's relative shares
        /// over 100, and each child's absolute share against the parent's absolute share times the
        /// child's relative share.
        /// </summary>
        private static List<string> ObtenerValidacionesAccionistasPorNivel(long nivel)
        {
            List<string> results = new List<string>();

            var personas_alto = PersonaBO.ObtenerPersonasPorNivel(nivel - 1, 1).Where(p => p.tipo_persona == 2).ToList();

            foreach (var persona_alto in personas_alto)
            {
                var personas = PersonaBO.ObtenerPersonasPorNivel(nivel, 1, persona_alto.id);

                // The check uses 5 inclusive, so a parent at exactly 5 with no children is
                // reported.
                if (persona_alto.porcentaje_absoluto >= 5 && personas.Count == 0)
                {
                    results.Add("En la sección 2.2.1, el accionista \"" + persona_alto.identificador + "\" posee mas del 5% de participación y no tiene accionistas informados.");
                }

                if (personas.Sum(a => a.porcentaje) > 100)
                {
                    results.Add("En la sección 2.2.1, los porcentajes de los accionistas de la sociedad \"" + persona_alto.identificador + "\" suman mas del 100%.");
                }

                //Ponemos un delta de 0.1 de margen de error, para que no de error por otros decimales insignificantes.
                foreach (var persona in personas)
                {
                    decimal porcentaje_relativo_calculado = persona_alto.porcentaje_absoluto * (persona.porcentaje / 100);

                    // Differences up to and including 0.1 pass. For example, a computed 20 against
                    // a stored 20.05 passes, but 20.2 adds a message.
                    if (Math.Abs(persona.porcentaje_absoluto - porcentaje_relativo_calculado) > Convert.ToDecimal(0.1))
                    {
                        results.Add("En la sección 2.2.1, el porcentaje de participación sobre la sociedad postulante (" + persona.porcentaje_absoluto.ToString() + "%) del accionista \"" + persona.identificador + "\" no coincide con el porcentaje relativo a la sociedad en la que participa y su porcentaje de participación (" + porcentaje_relativo_calculado.ToString() + "%).");
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Parses the list id from the whole campos string and reads each row's values by position:
        /// 1 is the saleable area, 2 the gross land area, 3 the land cost and 4 the compared cost.
        /// Position 0 is skipped. It returns true at the first row whose computed figure differs
        /// from position 4. The values are not reset per row, so a row with fewer than five values
        /// keeps the previous row's numbers for the missing positions.
        /// </summary>
        private static bool CalculoVsCampos(long id_campo, string campos, string operador)
        {
            long idcampo_lista = 0;
            long.TryParse(campos, out idcampo_lista);
            List<RegistroDTO> listaRegistros = FormularioListaBO.ObtenerRegistros(idcampo_lista);

            decimal numero_final_negociable = 0;

            decimal costo_de_edificacion_comprar = 0;

            decimal costo_total_terreno = 0;

            decimal superficie_terreno_bruta = 0;

            decimal superficie_vendible = 0;

            int i = 0;
            foreach (var registro in listaRegistros)
            {
                // Restarts the position count so each row is read from its first value.
                i = 0;
                foreach (var campo in registro.valores)
                {
                    if (i == 1)
                    {
                        // Blank text gives 0; other non-integer text throws, and that exception
                        // becomes an error observation upstream.
                        superficie_vendible = campo.valor.Trim() == "" ? 0 : Convert.ToInt32(campo.valor);
                    }
                    if (i == 2)
                    {
                        superficie_terreno_bruta = campo.valor.Trim() == "" ? 0 : Convert.ToInt32(campo.valor);
                    }
                    if (i == 3)
                    {
                        costo_total_terreno = campo.valor.Trim() == "" ? 0 : Convert.ToInt32(campo.valor);
                    }
                    if (i == 4)
                    {
                       costo_de_edificacion_comprar = campo.valor.Trim() == "" ? 0 : Convert.ToDecimal(campo.valor);
                    }
                    i++;
                }
                // A zero gross area yields 0 instead of dividing, so the row matches only when
                // position 4 is also 0.
                if(superficie_terreno_bruta == 0)
                {
                    numero_final_negociable = 0;
                }
                else
                {
                    // Example: land cost 3000 over area 1000 times saleable 200 gives 600.0, which
                    // matches a stored 600. Math.Round defaults to round-half-to-even, so 0.25
                    // rounds to 0.2.
                    numero_final_negociable = Math.Round((costo_total_terreno / superficie_terreno_bruta) * superficie_vendible, 1);
                }
                if(numero_final_negociable != costo_de_edificacion_comprar)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when two different records share the same trimmed value in column 1 of the
        /// list parsed from campos. Null values are skipped, but blank non-null values count as
        /// equal to each other. Example: "A1 " and "A1" in separate records return true. Every pair
        /// is compared.
        /// </summary>
        private static bool codigosObras(long id_campo, string campos, string operador)
        {
            long idcampo_lista = 0;
            long.TryParse(campos, out idcampo_lista);
            List<ValorDTO> codigos = FormularioListaBO.ObtenerValoresporNumCampo(idcampo_lista,1);
            foreach (var codigo in codigos)
            {
                if (codigo.valor != null)
                {
                    foreach (var otro_codigo in codigos)
                    {
                        if (codigo.id_registro != otro_codigo.id_registro && otro_codigo.valor != null && codigo.valor.Trim() == otro_codigo.valor.Trim())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists attached files that are missing on disk. The path shown to the user drops
        /// "archivos/" and the first folder level. A path with no slash left after that shows
        /// in full, because IndexOf returns -1 and 1 + -1 is 0.
        /// </summary>
        public static List<string> ObtenerValidacionesArchivos()
        {
            List<string> archivosNoEncontrados = new List<string>();
            string ruta_mostrada = "";
            var archivos = FormularioAdjuntarBO.VerificarArchivo();
            foreach (var archivo in archivos)
            {
                // File.Exists resolves a relative path against the process's current directory.
                if (!File.Exists(archivo.nombre_archivo))
                {
                    // Replace removes every occurrence of "archivos/", not just a leading one.
                    // Example: "archivos/123/doc/x.pdf" becomes "123/doc/x.pdf" here and then
                    // "doc/x.pdf".
                    ruta_mostrada = archivo.nombre_archivo.Replace("archivos/", "");
                    // This keeps everything after the first remaining slash.
                    ruta_mostrada = ruta_mostrada.Substring(1 + ruta_mostrada.IndexOf("/"));
                    // Each message carries its own trailing newline.
                    archivosNoEncontrados.Add("No se encuentra el archivo: " + ruta_mostrada + "\n");
                }
            }
            return archivosNoEncontrados;
        }
    }
}
