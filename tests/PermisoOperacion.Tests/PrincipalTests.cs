/*
 * Runs the main-window flows end to end: creating an application from the launcher, leaving the
 * mesh for another form, and the form tree. Each test inherits Postulacion, so the data root
 * starts at the per-test folder. When the launcher opens windows, a Timer's Tick handler finds
 * them among Application.OpenForms, answers them and closes them. The first test deletes the
 * application folder it creates, even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PermisoOperacion.Control;
using PermisoOperacion.Formularios2;
using PermisoOperacionNegocio.BussinessObjects;
using Xunit;

namespace PermisoOperacion.Tests
{
    public class PrincipalTests : Postulacion
    {
        [Fact]
        public void CrearPostulacionAbrePrincipalSobreUnaCopiaDeLaPlantilla()
        {
            // A unique name keeps the new folder from clashing with earlier runs. The data root
            // read later must equal carpeta exactly, including its trailing slash.
            var nombre = "prueba_" + Guid.NewGuid().ToString("N");
            var carpeta = Utils.RootPostulacionesFolder + "/" + nombre + "/";
            string raiz = null, valor = null;
            var timer = new Timer { Interval = 100 };
            // The tick answers the name dialog with the name and OK. Once Principal is open, it
            // stops the timer, reads the data root and field 324 while Principal is showing, and
            // closes it.
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is DialogTexbox d)
                    {
                        d.Controls.OfType<TextBox>().First().Text = nombre;
                        d.DialogResult = DialogResult.OK;
                    }
                    else if (f is Principal p)
                    {
                        timer.Stop();
                        raiz = PermisoOperacionDatos.RootFolder.RootDataFolder;
                        valor = FormularioGrillaBO.ObtenerCampo(324).valor;
                        p.Close();
                    }
                }
            };
            try
            {
                using (var selector = new SelectorLauncher())
                {
                    timer.Start();
                    // The private click handler is invoked by reflection as a button press would
                    // call it. Afterwards the launcher's list must contain the new name.
                    typeof(SelectorLauncher).GetMethod("btCrearPostulacion_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(selector, new object[] { null, EventArgs.Empty });
                    Assert.Contains(nombre, selector.Controls.OfType<ListBox>().First().Items.Cast<string>());
                }
                // The new folder has its own database, both data roots point at it, and field 324
                // read from it is "NO".
                Assert.True(File.Exists(carpeta + "BD/PermisoOperacion.sqlite"));
                Assert.Equal(carpeta, raiz);
                Assert.Equal(Utils.RootDataFolder, raiz);
                Assert.Equal("NO", valor);
            }
            finally
            {
                timer.Dispose();
                // Pooled SQLite connections can keep the database file open, so the pools are
                // cleared before the folder is deleted.
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(carpeta)) Directory.Delete(carpeta, true);
            }
        }

        [Fact]
        public void DejarLaMallaConUnaSociedadAccionistaMuestraElOtroFormulario()
        {
            using (var principal = new Principal())
            {
                principal.Show();
                var panel = principal.Controls.OfType<Panel>().First();
                var mostrar = typeof(Principal).GetMethod("MostrarFormulario", BindingFlags.NonPublic | BindingFlags.Instance);
                // Section "2.2.1" of form 4 shows the mesh. A type 8 company at 60% and a director
                // with 0% in Sociedad(2) are added before switching away.
                mostrar.Invoke(principal, new object[] { 4, "2.2.1" });
                var malla = CamposTests.Todos(panel).OfType<MallaSocietaria>().Single();
                malla.Accionistas.Agregar(ListasTests.NuevaPersona(8, "Sociedad"), 60);
                malla.Sociedad(2).Agregar(ListasTests.NuevaPersona(6, "Director"), 0);
                mostrar.Invoke(principal, new object[] { 1, "1.1" });
                // After the switch to form 1, "1.1", the panel must hold a single
                // FormularioGrilla2 numbered 1.
                Assert.Equal(1, ((FormularioGrilla2)panel.Controls.Cast<System.Windows.Forms.Control>().Single()).NumeroFormulario);
                principal.Close();
            }
        }

        [Fact]
        public void ElArbolListaLosFormulariosConSuProgresoYMuestraElElegido()
        {
            using (var principal = new Principal())
            {
                principal.Show();
                var arbol = principal.Controls.OfType<TreeView>().First();
                // The tree has one root node per form title, and the text of every child ends with
                // a percentage in parentheses.
                Assert.Equal(FormularioGrillaBO.ObtenerTitulosFormulario().Count, arbol.Nodes.Count);
                var nodos = arbol.Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>()).ToList();
                Assert.All(nodos, n => Assert.EndsWith("%)", n.Text));

                Func<TreeNode, bool> adjuntos = n => Principal.SeccionesAdjuntos.ContainsKey((int)((PermisoOperacionNegocio.DTO.SubtituloFormularioDTO)n.Tag).numero_formulario);
                var panel = principal.Controls.OfType<Panel>().First();
                // A child whose form number is a key of Principal.SeccionesAdjuntos shows
                // Formulario_Adjuntar2 in the panel. Any other child shows FormularioGrilla2.
                arbol.SelectedNode = nodos.First(n => !adjuntos(n));
                Assert.IsType<FormularioGrilla2>(panel.Controls[0]);
                arbol.SelectedNode = nodos.First(adjuntos);
                Assert.IsType<Formulario_Adjuntar2>(panel.Controls[0]);
                principal.Close();
            }
        }
    }
}
