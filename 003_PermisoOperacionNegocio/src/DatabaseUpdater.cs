/*
 * Passes the version lookup and the update call straight to the data layer's DatabaseUpdater.
 */
using PermisoOperacionDatos;

namespace PermisoOperacionNegocio
{
    public class DatabaseUpdater
    {

        public static long getDatabaseVersion()
        {
            return PermisoOperacionDatos.DatabaseUpdater.getDatabaseVersion();
        }

        public static void  ActualizaBD()
        {
            PermisoOperacionDatos.DatabaseUpdater.ActualizaBD();
        }

    }
}
