using System;
using System.IO;
using PermisoOperacionDatos;

namespace PermisoOperacionNegocio.Tests
{
    /// <summary>
    /// Each test works on its own copy of the built database template, in a temporary data folder
    /// that RootFolder points at, as SelectorLauncher does when an application is opened.
    /// </summary>
    public abstract class Plantilla : IDisposable
    {
        protected readonly string Carpeta;

        protected Plantilla()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Carpeta = Path.Combine(Path.GetTempPath(), "po_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(Carpeta + "BD");
            File.Copy("BD/PermisoOperacion.sqlite", Carpeta + "BD/PermisoOperacion.sqlite");
            RootFolder.RootDataFolder = Carpeta;
        }

        public void Dispose()
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Carpeta, true); } catch (IOException) { }
        }
    }
}
