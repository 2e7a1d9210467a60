/*
 * Exercises FormularioListaBO on list field 9100, built by the constructor: records and
 * sub-records, sums across them, related-field options, cascading deletion and clean-up. Every
 * test starts with records A (10) and B, whose amount is updated from 5 to 7. Hidden headers 9104
 * and 9105 let sub-records hold further levels of records.
 */
using System;
using System.Linq;
using PermisoOperacionDatos;
using PermisoOperacionNegocio.DTO;
using Xunit;
using static PermisoOperacionNegocio.BussinessObjects.FormularioListaBO;

namespace PermisoOperacionNegocio.Tests
{
    public class ListaTests : Plantilla
    {
        /// <summary>
        /// Ids of records A and B, created again for each test by the constructor.
        /// </summary>
        long a, b;

        /// <summary>List field 9100: name, amount and a nested list (header 9103); records A (10) and B (7).</summary>
        public ListaTests()
        {
            // Visible headers 0 to 2 are name, amount and nested list 9103. The hidden 9104 and
            // 9105 chain under 9103 and 9104 through id_encabezado.
            Agregar(Campo(9100, "lista"), Encabezado(9101, 0, "textbox"), Encabezado(9102, 1, "numero"), Encabezado(9103, 2, "lista_rec"),
                    new lista_encabezados { id = 9104, id_campo = 9100, id_encabezado = 9103, num_campo = 1, tipo = "lista_rec", visible = 0 },
                    new lista_encabezados { id = 9105, id_campo = 9100, id_encabezado = 9104, num_campo = 1, tipo = "lista_rec", visible = 0 });
            a = Registro("Obra A", "10");
            b = Registro("Obra B", "5");
            ActualizarValor(b, 1, "7");
        }

        /// <summary>
        /// Builds a visible header of field 9100 at column num, named after its type.
        /// </summary>
        static lista_encabezados Encabezado(long id, long num, string tipo)
        {
            return new lista_encabezados { id = id, id_campo = 9100, num_campo = num, tipo = tipo, nombre_encabezado = tipo, visible = 1 };
        }

        /// <summary>
        /// Adds a record to 9100 with the name in column 0 and the amount in column 1.
        /// </summary>
        static long Registro(string nombre, string monto)
        {
            var id = AgregarNuevoRegistro(9100);
            AgregarValores(id, new[] { nombre, monto, "9100" }); // the trailing element is not stored
            return id;
        }

        /// <summary>
        /// Adds a sub-record in nested list 9103 under padre, with the amount in column 0 and an
        /// empty column 1.
        /// </summary>
        static long SubRegistro(long padre, string monto)
        {
            var id = AgregarNuevoRegistroRecursivo(9103, padre);
            AgregarValores(id, new[] { monto, "" });
            return id;
        }

        [Fact]
        public void GuardaRegistrosConSubregistrosYLosSuma()
        {
            SubRegistro(a, "1"); SubRegistro(a, "2"); SubRegistro(b, "4");
            Assert.Equal(new[] { "textbox", "numero", "lista_rec" }, ObtenerEncabezados(9100).Select(e => e.tipo));
            Assert.Equal(new[] { "Obra A", "10" }, ObtenerRegistro(a).valores.OrderBy(v => v.num_campo).Select(v => v.valor));
            Assert.Equal(new[] { "Obra B", "7" }, ObtenerValoresRegistro(b).Select(v => v.valor));
            Assert.Equal(2, ObtenerRegistrosRecursivos(9103, a).Count);

            // The sums traced: column 1 of all records is 10 + 7 = 17. A's sub-records give 1 + 2
            // = 3. Column 0 of every sub-record reached through column 2 gives 1 + 2 + 4 = 7.
            // Column 1 where column 0 equals "Obra B" gives 7.
            Assert.Equal(17m, ObtenerSumaCampoLista(9100, 1));
            Assert.Equal(3m, ObtenerSumaRegistroLista(a, 9103, 0));
            Assert.Equal(7m, ObtenerSumaCampoListaDeLista(9100, 2, 0));
            Assert.Equal(7m, ObtenerSumaCampoFiltrado(new CampoFiltradoDTO { idCampo = 9100, columnaFiltro = 0, filtro = "Obra B", columnaSuma = 1 }));
        }

        [Fact]
        public void LasListasRelacionadasOfrecenElIdDelRegistro()
        {
            // The options start with "No Aplica" with value 0, then each record's column 0 text
            // with the record id as its value.
            var opciones = ObtenerListaDeCamposRelacionados(9100, 0);
            Assert.Equal(new[] { "No Aplica", "Obra A", "Obra B" }, opciones.Select(o => o.Text));
            Assert.Equal(new[] { 0, a, b }, opciones.Select(o => o.Value));
            Assert.Equal("Obra B", ObtenerValorCampoRelacionado(opciones[2].Value, 0));
            Assert.Equal(new[] { "Obra B" }, ObtenerListaDeCamposPorValor(9100, 0, "Obra B", false).Select(o => o.Text));
        }

        [Fact]
        public void EliminarQuitaElRegistroYSusSubregistros()
        {
            var s1 = SubRegistro(a, "1"); var s2 = SubRegistro(a, "2");
            // Sub-records hold records of their own nested lists (headers 9104 and 9105).
            var n1 = AgregarNuevoRegistroRecursivo(9104, s1); AgregarValores(n1, new[] { "x", "" });
            var g1 = AgregarNuevoRegistroRecursivo(9105, n1); AgregarValores(g1, new[] { "z", "" });
            var n2 = AgregarNuevoRegistroRecursivo(9104, s2); AgregarValores(n2, new[] { "y", "" });
            // Deleting s1 also removes n1, g1 and g1's values, while s2 stays under A.
            EliminarRegistroRecursivo(s1);
            Assert.Equal(s2, ObtenerRegistrosRecursivos(9103, a).Single().id);
            Assert.Empty(ObtenerRegistrosRecursivos(9104, s1));
            Assert.Empty(ObtenerRegistrosRecursivos(9105, n1));
            Assert.Empty(ObtenerValoresRegistro(g1));

            // Deleting a top-level record cascades through every level below it. A deleted
            // record's related value reads as "Registro eliminado".
            EliminarRegistro(a);
            Assert.Equal(b, ObtenerRegistros(9100).Single().id);
            Assert.Equal("Registro eliminado", ObtenerValorCampoRelacionado(a, 0));
            Assert.Empty(ObtenerRegistrosRecursivos(9103, a));
            Assert.Empty(ObtenerValoresRegistro(s2));
            Assert.Empty(ObtenerRegistrosRecursivos(9104, s2));
            Assert.Empty(ObtenerValoresRegistro(n2));
        }

        [Fact]
        public void LimpiarQuitaLosRegistrosVaciosYUnaCeldaInexistenteNoSeActualiza()
        {
            // LimpiarRegistros removes the record that has no values and keeps A and B. Deleting
            // that record afterwards throws, and so does updating a column A does not have.
            var vacio = AgregarNuevoRegistro(9100);
            LimpiarRegistros();
            Assert.Equal(new[] { a, b }, ObtenerRegistros(9100).Select(r => r.id));
            Assert.Throws<NullReferenceException>(() => ActualizarValor(a, 5, "x"));
            Assert.Throws<NullReferenceException>(() => EliminarRegistro(vacio));
        }
    }
}
