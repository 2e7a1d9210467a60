/*
 * Reads form validation rules (validaciones), using a short-lived context for each call. Required
 * rules can be fetched for one form number or for all forms. ObtenerNumerosDeFormulario lists the
 * form numbers in use, and each of them can be passed back to ObtenerValidacionesRequeridas.
 */
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionDatos.DAO
{
    public class ValidacionesDAO
    {
        /// <summary>
        /// Obtener las validaciones de formulario, dando un id de formulario si no se da entonces se traen las generales
        /// </summary>
        /// <returns>Lista de validaciones</returns>
        public static List<validaciones> ObtenerValidacionesRequeridas(long num_formulario)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Zero means no form filter. For example, passing 3 returns only the required
                // rules with num_formulario 3, and passing 0 returns the required rules of every
                // form.
                if (num_formulario != 0)
                {
                    var validaciones = db.validaciones.Where(v => v.requerido == 1 && v.num_formulario == num_formulario).ToList<validaciones>();
                    return validaciones;
                }
                else
                {
                    var validaciones = db.validaciones.Where(v => v.requerido == 1).ToList<validaciones>();
                    return validaciones;
                }
            }
        }

        public static validaciones ObtenerValidacion(long id)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Returns null when no rule has this id.
                var validacion = db.validaciones.Where(v => v.id == id).FirstOrDefault();
                return validacion;
            }
        }

        public static List<long> ObtenerNumerosDeFormulario()
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // A null num_formulario becomes 0 before Distinct, so rules without a form number
                // are listed as 0. That is the same value that requests all forms above. The
                // numbers are sorted ascending.
                List<long> numeros_formulario = db.validaciones.Select(v => v.num_formulario ?? 0).Distinct().OrderBy(v => v).ToList();
                return numeros_formulario;
            }
        }
    }
}
