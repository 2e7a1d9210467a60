/*
 * Checks ValidacionesBO against the test form 90, each test working on its own database copy
 * prepared by Plantilla. The constructor adds four fields and two records of list 9302, Regla
 * builds rule rows that Agregar inserts, and Observaciones stores the field values and then reads
 * the observations of form 90. A rule counts as fired when its message, "regla " plus its id by
 * default, appears among them. A few tests use seeded forms 11 and 4 instead.
 */
using System.Collections.Generic;
using System.Linq;
using PermisoOperacionDatos;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.BussinessObjects;
using Xunit;

namespace PermisoOperacionNegocio.Tests
{
    /// <summary>Rules of the test form 90 on text fields 9301/9304 and list 9302 (rows 2|3|5 and 1|1|9).</summary>
    public class ValidacionesTests : Plantilla
    {
        /// <summary>
        /// Runs after the Plantilla constructor, so these rows land in this test's own database
        /// copy.
        /// </summary>
        public ValidacionesTests()
        {
            Agregar(Campo(9301, "textbox", requerido: 1), Campo(9302, "lista", requerido: 1), Campo(9303, "lista_accionistas", requerido: 1), Campo(9304, "textbox"));
            // Column 2 of the two records holds 5 and 9, the numbers the list rules below are
            // traced with.
            foreach (var fila in new[] { new[] { "2", "3", "5", "" }, new[] { "1", "1", "9", "" } })
                FormularioListaBO.AgregarValores(FormularioListaBO.AgregarNuevoRegistro(9302), fila);
        }

        /// <summary>
        /// Each rule is required by default, belongs to form 90 and gets a message naming its id,
        /// so a test can see whether that rule fired.
        /// </summary>
        static validaciones Regla(long id, string tipo, string campo, string operador, string valor = null, string campos = null, long? num_campo = null, long? adicional = null, long requerido = 1, string mensaje = null)
        {
            return new validaciones { id = id, tipo = tipo, campo = campo, operador = operador, valor = valor, campos = campos, num_campo = num_campo,
                id_validacion_adicional = adicional, requerido = requerido, num_formulario = 90, mensaje = mensaje ?? "regla " + id };
        }

        /// <summary>
        /// A single argument leaves 9304 null through ElementAtOrDefault, so one-value cases test
        /// rules on 9301 alone.
        /// </summary>
        static List<string> Observaciones(params string[] valores)
        {
            FormularioGrillaDAO.GuardarValor(9301, valores[0]);
            FormularioGrillaDAO.GuardarValor(9304, valores.ElementAtOrDefault(1));
            return ValidacionesBO.ObtenerObservacionesValidaciones(90);
        }

        [Fact]
        public void LosCamposRequeridosVaciosSeInforman()
        {
            // At first 9302 already has two records and 9304 is not required, so only the empty
            // 9301 and 9303, which has no person yet, are reported.
            Assert.Equal(new[] { "El campo \"Campo 9301\" no fue ingresado.", "El campo \"Campo 9303\" no fue ingresado." }, ValidacionesBO.ObtenerValidacionesDeCamposRequeridos(90));
            FormularioGrillaDAO.GuardarValor(9301, " ");
            foreach (var r in FormularioListaBO.ObtenerRegistros(9302)) FormularioListaBO.EliminarRegistro(r.id);
            // Three entries: 9301 holding only a space still counts as empty, 9302 now has no
            // records, and 9303 is unchanged.
            Assert.Equal(3, ValidacionesBO.ObtenerValidacionesDeCamposRequeridos(90).Count);
            FormularioGrillaDAO.GuardarValor(9301, "x");
            // A record with no values is enough to fill a required list.
            FormularioListaBO.AgregarNuevoRegistro(9302);
            PersonaBO.AgregarPersonaCheckIdCampo(9303, PersonaTests.Persona("Ana"));
            Assert.Empty(ValidacionesBO.ObtenerValidacionesDeCamposRequeridos(90));
        }

        [Theory]
        [InlineData("=", "7", "007", true)]     // a numeric rule value compares numbers
        [InlineData("=", "SI", "si", false)]    // any other compares the text exactly
        [InlineData("!=", "5", "5", false)]
        [InlineData(">", "3", "4", true)]
        [InlineData("<=", "3", "", false)]      // an empty field never fires an ordering
        public void ReglaDeValor(string operador, string valor, string valorCampo, bool dispara)
        {
            // Only 9301 gets a value, so each case depends on that single comparison.
            Agregar(Regla(9001, "valor", "9301", operador, valor));
            Assert.Equal(dispara, Observaciones(valorCampo).Contains("regla 9001"));
        }

        [Theory]
        [InlineData("2025-03-01", true)]
        [InlineData("2024-06-30", false)]
        [InlineData("", false)]
        public void LaFechaDelSeedSeComparaSoloEnAricaYViña(string fecha, bool dispara)
        {
            FormularioGrillaDAO.GuardarValor(110, fecha); // seeded rule 6 of form 11: field 110 ("AricaViñadelMar") not after 2024-12-31
            Assert.Equal(dispara, ValidacionesBO.ObtenerObservacionesValidaciones(11).Any());
        }

        [Theory]
        [InlineData("=", "5", "05", false)]     // "=" compares the two texts
        [InlineData("!=", "a", "b", true)]
        [InlineData(">", "10", "9", true)]
        [InlineData("porcentaje<", "25", "200", true)] // 25 of 200 is 12.5 %, under the rule's 15
        public void ReglaDeDosCampos(string operador, string valor1, string valor2, bool dispara)
        {
            // The rule compares 9301 with 9304, and the value 15 is the threshold in the
            // porcentaje case.
            Agregar(Regla(9001, "campos", "9301", operador, "15", "9304"));
            Assert.Equal(dispara, Observaciones(valor1, valor2).Contains("regla 9001"));
        }

        [Theory]
        [InlineData("valor", "9302", ">", "1", null, null, true)]            // a list compares its number of records
        [InlineData("valor", "9302", "num_campo>=", "9", null, 2L, true)]    // any record's column
        [InlineData("valor", "9302", "sum_num_campo>", "14", null, 2L, false)] // the column's total, 5 + 9
        [InlineData("campos", "9301", "campo_sum_lista<", null, "9302", 2L, true)] // field 10 against the total 14
        [InlineData("campos", "9301", "numero_registro_vs_campo>", null, "9302", null, false)]
        public void ReglasDeListas(string tipo, string campo, string operador, string valor, string campos, long? columna, bool dispara)
        {
            // 9301 holds 10 in every case. In the last case the two records are not more than 10,
            // so the rule does not fire.
            Agregar(Regla(9001, tipo, campo, operador, valor, campos, columna));
            Assert.Equal(dispara, Observaciones("10").Contains("regla 9001"));
        }

        [Fact]
        public void UnaReglaDeColumnaConTextoComparaElTexto()
        {
            // A third record puts the text "Obra" in column 0. Rule 9001 is then checked against
            // column 0.
            FormularioListaBO.AgregarValores(FormularioListaBO.AgregarNuevoRegistro(9302), new[] { "Obra", "1", "1", "" });
            Agregar(Regla(9001, "valor", "9302", "num_campo=", "Obra", num_campo: 0));
            Assert.Contains("regla 9001", Observaciones("10"));
        }

        [Fact]
        public void ReglaDeScript()
        {
            // A script rule carries its code in the operator. It fires for 12 with the two records
            // and not for 8.
            Agregar(Regla(9001, "script", null, "ReturnValue = Form.ObtenerValorDecimal(9301) > 10 && Form.ObtenerRegistroLista(9302).Count == 2;"));
            Assert.Contains("regla 9001", Observaciones("12"));
            Assert.DoesNotContain("regla 9001", Observaciones("8"));
        }

        [Fact]
        public void UnaReglaEncadenadaCorreSoloSiLaOtraSeCumpleYUnErrorSeInforma()
        {
            // 9001 points at 9002 and 9002 is not required, so 9002 is never reported on its own.
            // 9003 uses a field that no row creates, and its failure is reported as an error that
            // carries its id.
            Agregar(Regla(9001, "valor", "9301", "=", "SI", adicional: 9002), Regla(9002, "valor", "9304", "=", "X", requerido: 0),
                    Regla(9003, "valor", "999999", "=", "SI"));
            var obs = Observaciones("SI", "X");
            Assert.Contains("regla 9001", obs);
            Assert.DoesNotContain("regla 9002", obs);
            Assert.StartsWith("Ocurrió un error en la validacion n° [9003]", obs.Single(o => o != "regla 9001"));
            // With 9304 set to "Y" the chained rule 9002 fails, so 9001 is not reported even
            // though 9301 is still "SI".
            Assert.DoesNotContain("regla 9001", Observaciones("SI", "Y"));
        }

        [Theory]
        [InlineData("Contrato", "", "x", "Falta la compraventa")]
        [InlineData("Promesa", "x", "", "Falta la promesa")]
        [InlineData("Promesa", "", "x", null)]
        public void ReglaDeContrato(string tipo, string compraventa, string promesa, string esperado)
        {
            // The message packs the contract type and two texts, separated by bars. The test fills
            // fields 80, 81 and 82, and SingleOrDefault yields null when nothing is reported.
            Agregar(Regla(9001, "campos", "80", "contrato", campos: "81", mensaje: "Contrato|Falta la compraventa|Falta la promesa"));
            FormularioGrillaDAO.GuardarValor(80, tipo);
            FormularioGrillaDAO.GuardarValor(81, compraventa);
            FormularioGrillaDAO.GuardarValor(82, promesa);
            Assert.Equal(esperado, ValidacionesBO.ObtenerObservacionesValidaciones(90).SingleOrDefault());
        }

        [Fact]
        public void LosPorcentajesDeLosAccionistasSeControlan()
        {
            long soc = PersonaTests.Persona("Soc", 2), ana = PersonaTests.Persona("Ana");
            // The level-0 holdings add up to 60 + 50 = 110, above 100.
            PersonaBO.AgregarPersonaANivel(soc, 0, 1, 0, "60", "60");
            PersonaBO.AgregarPersonaANivel(ana, 0, 1, 0, "50", "50");
            var obs = Accionistas();
            Assert.Equal(2, obs.Count);
            Assert.Contains(obs, o => o.Contains("sociedad postulante suman mas del 100%"));
            Assert.Contains(obs, o => o.Contains("\"Soc (RUT) | Soc\" posee mas del 5%"));

            long b = PersonaTests.Persona("B"), c = PersonaTests.Persona("C");
            PersonaBO.AgregarPersonaANivel(b, 1, 1, soc, "50", "30"); // 50 % of 60 % is 30 %: right
            PersonaBO.AgregarPersonaANivel(c, 1, 1, soc, "60", "10"); // 60 % of 60 % is 36 %, and 50 + 60 > 100
            obs = Accionistas();
            // The third observation is not checked by text, only counted.
            Assert.Equal(3, obs.Count);
            Assert.Contains(obs, o => o.Contains("sociedad \"Soc (RUT) | Soc\" suman mas del 100%"));
            Assert.Contains(obs, o => o.Contains("(10%) del accionista \"C (RUT) | C\" no coincide"));
        }

        static List<string> Accionistas()
        {
            // Keeps only section 2.2.1 entries, so the other rules seeded for form 4 do not change
            // the counts.
            return ValidacionesBO.ObtenerObservacionesValidaciones(4).Where(o => o.StartsWith("En la sección 2.2.1")).ToList();
        }
    }
}
