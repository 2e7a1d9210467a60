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

        /// <summary>Adds rows the seed does not hold (no DAO creates fields, rules or catalogue entries).</summary>
        protected static void Agregar(params object[] filas)
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                foreach (var f in filas) ctx.Set(f.GetType()).Add(f);
                ctx.SaveChanges();
            }
        }

        /// <summary>A field of the test form 90 (no seeded field uses it), ordered by its id.</summary>
        protected static campos Campo(long id, string tipo, long formulario = 90, long? requerido = null, string condicion = null, long? renovante = null)
        {
            return new campos { id = id, nombre_tipo = "Campo " + id, tipo_dato = tipo, numero_formulario = formulario, orden = id,
                requerido = requerido, condiciones_especiales = condicion, renovante = renovante };
        }

        public virtual void Dispose()
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Carpeta, true); } catch (IOException) { }
        }
    }
}
