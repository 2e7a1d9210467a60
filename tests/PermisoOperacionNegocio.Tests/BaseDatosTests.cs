/*
 * Checks the two correlative counters and DatabaseUpdater's script runner against the test
 * database. Sql opens a new connection to BD/PermisoOperacion.sqlite in Carpeta for each query and
 * returns one integer scalar. The script folder is made under the working directory and removed in
 * the finally block.
 */
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace PermisoOperacionNegocio.Tests
{
    public class BaseDatosTests : Plantilla
    {
        [Fact]
        public void LosCorrelativosSonConsecutivosYSeparados()
        {
            // PJ and SP each start at 1 and count separately: the third PJ call returns 3 even
            // after an SP call.
            Assert.Equal(1, Correlativos.CorrelativoPJ());
            Assert.Equal(2, Correlativos.CorrelativoPJ());
            Assert.Equal(1, Correlativos.CorrelativoSP());
            Assert.Equal(3, Correlativos.CorrelativoPJ());
        }

        long Sql(string sql)
        {
            using (var c = new SQLiteConnection("Data Source=" + Carpeta + "BD/PermisoOperacion.sqlite"))
            {
                c.Open();
                return (long)new SQLiteCommand(sql, c).ExecuteScalar();
            }
        }

        [Fact]
        public void ActualizaBDCorreLosScriptsSoloEnLaVersion1YPasaALa3()
        {
            // The database starts at version 3, so running the updater with scripts present
            // creates no table.
            Assert.Equal(3, DatabaseUpdater.getDatabaseVersion());
            Directory.CreateDirectory("BD/scripts");
            try
            {
                File.WriteAllText("BD/scripts/1.sql", "CREATE TABLE prueba_script (a INTEGER); select 0;");
                File.WriteAllText("BD/scripts/2.sql", "esto no es sql");
                DatabaseUpdater.ActualizaBD();
                Assert.Equal(0, Sql("select count(*) from sqlite_master where name = 'prueba_script'"));

                // A failing script is reported, and the upgrade is undone and left to run again.
                Sql("PRAGMA user_version = 1; select 0;");
                // After user_version is set back to 1, the invalid 2.sql makes the updater throw.
                // 1.sql's table is then absent and the version is still 1.
                Assert.ThrowsAny<System.Exception>(() => DatabaseUpdater.ActualizaBD());
                Assert.Equal(0, Sql("select count(*) from sqlite_master where name = 'prueba_script'"));
                Assert.Equal(1, Sql("PRAGMA user_version"));
                File.Delete("BD/scripts/2.sql");
                // Without the invalid script, the run from version 1 creates the table and ends at
                // version 3.
                DatabaseUpdater.ActualizaBD();
            }
            finally { Directory.Delete("BD/scripts", true); }
            Assert.Equal(1, Sql("select count(*) from sqlite_master where name = 'prueba_script'"));
            Assert.Equal(3, Sql("PRAGMA user_version"));
        }
    }
}
