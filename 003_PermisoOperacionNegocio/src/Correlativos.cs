/*
 * Forwards requests for the PJ and SP sequence numbers to the data layer's Correlativos class,
 * adding nothing.
 */
using PermisoOperacionDatos;

namespace PermisoOperacionNegocio
{
    public class Correlativos
    {

        public static long CorrelativoPJ()
        {
            return PermisoOperacionDatos.Correlativos.CorrelativoPJ();
        }

        public static long CorrelativoSP()
        {
            return PermisoOperacionDatos.Correlativos.CorrelativoSP();
        }
    }
}
