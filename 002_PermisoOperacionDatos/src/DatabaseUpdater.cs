using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Text;

namespace PermisoOperacionDatos
{
    public class DatabaseUpdater
    {
        public static long getDatabaseVersion()
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                return ((IObjectContextAdapter)ctx).ObjectContext.ExecuteStoreQuery<long>("PRAGMA user_version").FirstOrDefault();
            }
        }

        public static void ActualizaBD()
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                var objCtx = ((IObjectContextAdapter)ctx).ObjectContext;
                var dbVersion = objCtx.ExecuteStoreQuery<long>("PRAGMA user_version").FirstOrDefault();

                if (dbVersion == 1)
                {
                    // The scripts and the new version are committed together, or not at all.
                    using (var transaccion = ctx.Database.BeginTransaction())
                    {
                        List<string> myFiles = new List<string>();
                        // The path is relative to the process working directory, not to
                        // RootDataFolder. It splits into the folder "BD/scripts" and the pattern
                        // "*.*".
                        string patronScripts = @"BD/scripts/*.*";
                        // Files run in whatever order GetFiles returns; this code does not sort
                        // them.
                        myFiles = Directory.GetFiles(Path.GetDirectoryName(patronScripts), Path.GetFileName(patronScripts)).ToList();
                        var errores = 0;
                        for (var i = 0; i < myFiles.Count(); i++)
                        {
                            try
                            {
                                string textoScript = File.ReadAllText(myFiles[i], Encoding.Default);
                                // The whole file text is sent as one command and any value it
                                // returns is discarded.
                                objCtx.ExecuteStoreQuery<int>(textoScript).FirstOrDefault();
                            }
                            catch (Exception)
                            {
                                // A failing script is counted and rethrown: the upgrade is rolled
                                // back, the version stays 1, and the caller is told.
                                errores++;
                                throw;
                            }
                        }

                        // The trailing "select 0" gives the query a row to read. The new version
                        // is written inside the transaction, so it commits together with the
                        // scripts.
                        objCtx.ExecuteStoreQuery<long>("PRAGMA user_version = 3; select 0;").FirstOrDefault();
                        transaccion.Commit();
                    }
                }
            }

        }

    }
}
