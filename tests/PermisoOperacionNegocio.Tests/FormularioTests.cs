/*
 * Checks the form-grid business object and its DAO: form numbering, field order, saving values and
 * completion states, filtering by commune and by renovante, numeric parsing and unknown numbers.
 * Tests that need fields of their own add them with Campo and Agregar before reading. The static
 * import lets FormularioGrillaBO members be called without qualification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using Xunit;
using static PermisoOperacionNegocio.BussinessObjects.FormularioGrillaBO;

namespace PermisoOperacionNegocio.Tests
{
    public class FormularioTests : Plantilla
    {
        [Fact]
        public void GuardaYLeeLosCamposYElEstadoCompletado()
        {
            // Forms are numbered 1 to 14, with no gaps.
            Assert.Equal(Enumerable.Range(1, 14).Select(i => (long)i), ObtenerNumerosDeFormulario());
            // FormularioGrilla2 takes the 6th to 8th fields of form 10, in (orden, id) order, as 80, 81 and 82.
            Assert.Equal(new long[] { 80, 81, 82 }, ObtenerCampos(10, "").Skip(5).Take(3).Select(c => c.id));

            // Field 2 holds the applicant company's name, which PersonaBO reads back, and field 5
            // holds the commune. Form 1 read with "Arica" returns the saved name.
            GuardarFormularioSimple(new List<CampoDTO> { new CampoDTO { id = 2, valor = "Sociedad Uno" }, new CampoDTO { id = 5, valor = "Arica" } });
            Assert.Equal("Arica", ObtenerCampo(5).valor);
            Assert.Equal("Sociedad Uno", PersonaBO.ObtenerNombreSociedadPostulante());
            Assert.Contains(ObtenerCampos(1, "Arica"), c => c.id == 2 && c.valor == "Sociedad Uno");

            var n = ObtenerCantidadFormularios();
            // Marking every form "N" leaves no form counted as saved. Setting form 3 to "S" makes
            // the count 1.
            GuardarFormularioCompletado(Enumerable.Range(1, n).Select(i => new EstadoFormularioDTO { numero_formulario = i, estado = "N" }).ToList());
            Assert.Equal(0, ObtenerFormulariosGrabados());
            GuardarFormularioCompletado(new List<EstadoFormularioDTO> { new EstadoFormularioDTO { numero_formulario = 3, estado = "S" } });
            Assert.Equal("S", ObtenerEstadoFormulario(3).estado);
            Assert.Equal(1, ObtenerFormulariosGrabados());
        }

        [Theory]
        [InlineData("Arica", "AricaViñadelMar", "TODAS")]
        [InlineData("Viña del Mar", "AricaViñadelMar", "TODAS")]
        [InlineData("Santiago", "TODAS", "AricaViñadelMar")]
        public void ElFormulario11FiltraPorLaComunaDeLaPropuesta(string comuna, string incluida, string excluida)
        {
            // Form 11 is read with a commune. Arica and Viña del Mar get the "AricaViñadelMar"
            // fields and not "TODAS", Santiago gets the reverse, and every commune gets fields
            // with no condition.
            var condiciones = FormularioGrillaDAO.ObtenerFormulario(11, comuna, false).Select(c => c.condiciones_especiales).ToList();
            Assert.Contains(incluida, condiciones);
            Assert.DoesNotContain(excluida, condiciones);
            Assert.Contains(condiciones, c => string.IsNullOrEmpty(c));
            // Its required fields are read with the commune saved in field 5, and only those of that condition.
            // A required field with no condition, shown for every commune, is required for every commune too.
            Agregar(Campo(9020, "textbox", formulario: 11, requerido: 1));
            // The commune is stored in field 5 before the required fields are read, because
            // ObtenerCamposRequeridos(11) filters by it.
            FormularioGrillaDAO.GuardarValor(5, comuna);
            var requeridos = FormularioGrillaDAO.ObtenerCamposRequeridos(11);
            Assert.Contains(requeridos, c => c.condiciones_especiales == incluida);
            Assert.Contains(requeridos, c => c.id == 9020);
            // Each required field either matches the commune's condition or has none. For
            // Santiago, that means only "TODAS" or null.
            Assert.All(requeridos, c => Assert.Contains(c.condiciones_especiales, new[] { incluida, null }));
        }

        [Theory]
        [InlineData("Arica", false, new long[] { 9010, 9011, 9013 })]
        [InlineData("Santiago", true, new long[] { 9011, 9012 })]
        public void OtrosFormulariosFiltranPorLaCondicionTalCualYPorRenovante(string comuna, bool renovante, long[] ids)
        {
            // 9010 appears only for Arica and 9011 for everyone. Renovante 1 appears only for
            // renovantes and 2 only for others: Arica as a non-renovante gets 9010, 9011 and 9013,
            // Santiago as a renovante gets 9011 and 9012.
            Agregar(Campo(9010, "textbox", condicion: "Arica"), Campo(9011, "textbox"), Campo(9012, "textbox", renovante: 1), Campo(9013, "textbox", renovante: 2));
            Assert.Equal(ids, ObtenerCampos(90, comuna, renovante).Select(c => c.id));
        }

        [Theory]
        [InlineData("12", 12)]
        [InlineData("doce", 0)]
        [InlineData(null, 0)]
        public void LosValoresNumericosIlegiblesSeLeenComoCero(string valor, long esperado)
        {
            // Unparseable or null text reads as 0 from both the long and the decimal reader.
            FormularioGrillaDAO.GuardarValor(2, valor);
            Assert.Equal(esperado, ObtenerValorLong(2));
            Assert.Equal(esperado, ObtenerValorDecimal(2));
        }

        [Fact]
        public void LosNumerosDesconocidosSeIgnoranAlGuardarYFallanAlLeer()
        {
            var n = ObtenerCantidadFormularios();
            // Writes to an unknown field or form are dropped without error and create nothing, but
            // reading an unknown form's state throws.
            FormularioGrillaDAO.GuardarValor(999999, "x");
            FormularioGrillaDAO.GuardarValorCompletado(99, "S");
            Assert.Null(FormularioGrillaDAO.ObtenerCampo(999999));
            Assert.Equal(n, ObtenerCantidadFormularios());
            Assert.Throws<NullReferenceException>(() => ObtenerEstadoFormulario(99));
        }
    }
}
