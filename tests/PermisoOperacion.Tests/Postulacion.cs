using System;
using System.IO;
using System.Linq;

namespace PermisoOperacion.Tests
{
    /// <summary>
    /// Each test opens its own application: the built template copied into a temporary folder,
    /// and both data roots pointed at it, as SelectorLauncher does.
    /// </summary>
    public abstract class Postulacion : IDisposable
    {
        protected readonly string Carpeta;

        protected Postulacion()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Carpeta = Path.Combine(Path.GetTempPath(), "po_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(Carpeta + "BD");
            File.Copy("BD/PermisoOperacion.sqlite", Carpeta + "BD/PermisoOperacion.sqlite");
            Utils.RootDataFolder = Carpeta;
            PermisoOperacionDatos.RootFolder.RootDataFolder = Carpeta;
        }

        public void Dispose()
        {
            // Windows a test left open would still follow the persons of the next test's application.
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) f.Dispose();
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Carpeta, true); } catch (IOException) { }
        }
    }
}
