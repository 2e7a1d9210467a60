using System.Linq;
using PermisoOperacionNegocio.Tests;

namespace PermisoOperacion.Tests
{
    /// <summary>
    /// Each test opens its own application: the template copy of Plantilla, with the program's
    /// data root pointed at it too, as SelectorLauncher does.
    /// </summary>
    public abstract class Postulacion : Plantilla
    {
        protected Postulacion()
        {
            Utils.RootDataFolder = Carpeta;
        }

        public override void Dispose()
        {
            // Windows a test left open would still follow the persons of the next test's application.
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) f.Dispose();
            base.Dispose();
        }
    }
}
