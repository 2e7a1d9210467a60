/*
 * Computes a form's completion percentage from its required fields, counting plain fields with a
 * non-empty value and list fields that have at least one stored record.
 */
using System.Linq;
using PermisoOperacionNegocio.BussinessObjects;

namespace PermisoOperacion
{
    public class ProgresoUtils
    {
        public static long obtenerPorcentajeFormulario(int num_formulario)
        {
            var condicionesEspeciales = FormularioGrillaBO.ObtenerCampo(5).valor;
            var campos = FormularioGrillaBO.ObtenerCampos(num_formulario, condicionesEspeciales, false).Where(c => c.requerido).ToList();
            var camposListas = campos.Where(c => c.tipo_dato == "lista" || c.tipo_dato == "lista_dos").ToList();
            var campos_normales = campos.Where(c => c.tipo_dato != "lista" && c.tipo_dato != "lista_dos").ToList();
            var tamanio = campos.Count;
            // A form with no required fields yields 0, which also avoids dividing by zero.
            if (tamanio == 0)
                return 0;
            // Multiplying by 100L before the integer division truncates the result, so 2 of 3
            // complete gives 200 / 3 = 66.
            return (campos_normales.Where(c => !string.IsNullOrEmpty(c.valor)).Count() +
                    camposListas.Where(l => FormularioListaBO.ObtenerRegistros(l.id).Count > 0).Count()) * 100L
                / tamanio;
        }
    }
}
