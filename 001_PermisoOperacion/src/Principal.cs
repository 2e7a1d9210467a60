/*
 * Runs the main window of an open application. The constructor calls DatabaseUpdater.ActualizaBD,
 * then builds the menu, the tree and the panel, and fills the tree from the form titles and
 * subtitles. Selecting a node first passes through DejarFormulario, which may save or keep the
 * current form. MostrarFormulario then puts the new form in the panel and disposes the old one.
 * Saving in a form refreshes the percentages in the node texts. Every menu action and every form
 * change runs inside Ejecutar, which shows the wait cursor and turns any exception into a log
 * entry and an error message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PermisoOperacion.Formularios2;
using PermisoOperacionNegocio;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;

namespace PermisoOperacion
{
    /// <summary>
    /// Main window of an open application: the navigation tree of its forms with their progress,
    /// the selected form, and the menu of the report, the organisation chart and the export.
    /// </summary>
    public class Principal : Form
    {
        /// <summary>
        /// Used only by Ejecutar to record the exceptions it catches.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Principal));

        /// <summary>
        /// Attachments sections: form number -> catalogue tipo and the persona types whose
        /// files Adjuntar_Archivo asks an owner for.
        /// </summary>
        public static readonly Dictionary<int, Tuple<long, long[]>> SeccionesAdjuntos = new Dictionary<int, Tuple<long, long[]>>
        {
            { 15, Tuple.Create(1L, new long[0]) },
            { 16, Tuple.Create(2L, new long[] { 1 }) },
            { 17, Tuple.Create(3L, new long[] { 2 }) },
            { 18, Tuple.Create(4L, new long[] { 3 }) },
            { 19, Tuple.Create(7L, new long[0]) },
        };

        private readonly TreeView arbol = new TreeView();
        private readonly Panel panel = new Panel();
        /// <summary>
        /// The control now in the panel, null until the first form is shown. DejarFormulario reads
        /// it, and MostrarFormulario replaces and disposes it.
        /// </summary>
        private System.Windows.Forms.Control actual;

        public Principal()
        {
            Text = "Permiso de Operación - Postulación " + Utils.Version;
            Size = new Size(1300, 900);
            WindowState = FormWindowState.Maximized;
            // Runs before CargarArbol, at the end of the constructor, reads the forms from the
            // database.
            DatabaseUpdater.ActualizaBD();

            var menu = new MenuStrip();
            var informe = new ToolStripMenuItem("Informe");
            // Each menu entry is wrapped in Ejecutar, so a failing report or export shows a
            // message instead of leaving the exception unhandled.
            informe.DropDownItems.Add("Generar informe PDF...", null, (s, e) => Ejecutar(() => GuardarInforme("pdf")));
            informe.DropDownItems.Add("Generar informe HTML...", null, (s, e) => Ejecutar(() => GuardarInforme("html")));
            informe.DropDownItems.Add("Generar organigrama PDF...", null, (s, e) => Ejecutar(GuardarOrganigrama));
            informe.DropDownItems.Add("Exportar postulación...", null, (s, e) => Ejecutar(Exportar));
            menu.Items.Add(informe);

            arbol.Dock = DockStyle.Left;
            arbol.Width = 340;
            // Keeps the chosen form highlighted while the focus is in the panel.
            arbol.HideSelection = false;
            // Cancelling BeforeSelect keeps the old node selected. AfterSelect then never fires,
            // so the shown form stays when the user answers Cancel.
            arbol.BeforeSelect += (s, e) => e.Cancel = !DejarFormulario();
            arbol.AfterSelect += arbol_AfterSelect;
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            // Docking lays out the last added control first: the menu takes the top strip, the
            // tree takes the left of the rest, and the panel fills what is left.
            Controls.Add(panel);
            Controls.Add(arbol);
            Controls.Add(menu);
            MainMenuStrip = menu;
            // Closing the window asks the same unsaved-changes question, and Cancel keeps it open.
            FormClosing += (s, e) => e.Cancel = !DejarFormulario();
            CargarArbol();
        }

        private void CargarArbol()
        {
            // Clearing first makes a repeated call rebuild the tree instead of duplicating it.
            arbol.Nodes.Clear();
            foreach (TituloFormularioDTO titulo in FormularioGrillaBO.ObtenerTitulosFormulario())
            {
                // Title nodes carry no Tag, so selecting one shows nothing.
                var nodo = arbol.Nodes.Add(titulo.titulo);
                foreach (SubtituloFormularioDTO sub in FormularioGrillaBO.ObtenerSubTitulosFormulario(titulo.id))
                {
                    // Subtitles without a form number get no node. Every child Tag therefore has a
                    // number that RefrescarProgreso and arbol_AfterSelect can cast to int.
                    if (sub.numero_formulario != null)
                        nodo.Nodes.Add(new TreeNode { Tag = sub });
                }
            }
            arbol.ExpandAll();
            // Child nodes are created without text, and this call gives them their names.
            RefrescarProgreso();
        }

        /// <summary>
        /// Each form's node shows its name and the share of its required fields that are filled.
        /// </summary>
        private void RefrescarProgreso()
        {
            foreach (TreeNode titulo in arbol.Nodes)
                foreach (TreeNode nodo in titulo.Nodes)
                {
                    var sub = (SubtituloFormularioDTO)nodo.Tag;
                    // For example, a form named "Socios" at 40 shows as "Socios (40%)".
                    nodo.Text = sub.nombre + " (" + ProgresoUtils.obtenerPorcentajeFormulario((int)sub.numero_formulario) + "%)";
                }
        }

        /// <summary>
        /// Before the shown form is left, a modified one may be saved; Cancel stays on it.
        /// </summary>
        private bool DejarFormulario()
        {
            var grilla = actual as FormularioGrilla2;
            // An empty panel, an attachments form or an unmodified grid never prompts.
            if (grilla == null || !grilla.estaModificado())
                return true;
            var r = MessageBox.Show("El formulario tiene cambios sin guardar. ¿Desea guardarlos?", "Atención", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (r == DialogResult.Cancel)
                return false;
            // Yes saves and refreshes the percentages before leaving, No leaves without saving.
            if (r == DialogResult.Yes)
            {
                grilla.GuardarFormulario(1);
                RefrescarProgreso();
            }
            return true;
        }

        private void arbol_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only form nodes carry a SubtituloFormularioDTO, so the 'as' gives null for title
            // nodes.
            var sub = e.Node.Tag as SubtituloFormularioDTO;
            if (sub != null)
                Ejecutar(() => MostrarFormulario((int)sub.numero_formulario, sub.nombre));
        }

        private void MostrarFormulario(int numero, string nombre)
        {
            System.Windows.Forms.Control nuevo;
            Tuple<long, long[]> seccion;
            // Numbers 15 to 19 open the attachments grid. For example, 16 opens catalogue tipo 2
            // and asks for files of persona type 1. Any other number opens a field grid.
            if (SeccionesAdjuntos.TryGetValue(numero, out seccion))
            {
                var adjuntos = new Formulario_Adjuntar2(seccion.Item1, numero, seccion.Item2);
                adjuntos.OnSave += (s, e) => RefrescarProgreso();
                nuevo = adjuntos;
            }
            else
            {
                var grilla = new FormularioGrilla2(numero, nombre);
                grilla.OnSave += (s, e) => RefrescarProgreso();
                // MostrarFormulario disposes the grid that raises Reload, so BeginInvoke puts the
                // rebuild off until that grid's handler has returned.
                grilla.Reload += (s, e) => BeginInvoke((Action)(() => MostrarFormulario(numero, nombre)));
                // The form scrolls itself; the attachments grid keeps its size and the panel scrolls.
                grilla.Dock = DockStyle.Fill;
                nuevo = grilla;
            }
            // Layout is suspended so the removal and the addition lay out once. The finally
            // resumes it even if Dispose throws.
            panel.SuspendLayout();
            try
            {
                if (actual != null)
                {
                    panel.Controls.Remove(actual);
                    // Each selection creates a new control, so the old one is disposed to release
                    // its handles.
                    actual.Dispose();
                }
                actual = nuevo;
                panel.Controls.Add(nuevo);
            }
            finally
            {
                panel.ResumeLayout();
            }
        }

        /// <summary>
        /// Footer text passed to every PDF and HTML generator.
        /// </summary>
        private static string Pie()
        {
            return "Permiso de Operación " + Utils.Version;
        }

        private void GuardarInforme(string formato)
        {
            // For "pdf" this gives the filter "PDF|*.pdf" and the default name "Informe.pdf".
            var dialogo = new SaveFileDialog { Filter = formato.ToUpper() + "|*." + formato, FileName = "Informe." + formato };
            if (dialogo.ShowDialog(this) != DialogResult.OK)
                return;
            // The report is built only after a file is chosen, so cancelling does no work.
            var html = ReporteUtils.GenerarReporte();
            if (formato == "pdf")
                ReporteUtils.GenerarPDF(dialogo.FileName, html, Pie());
            else
                ReporteUtils.GenerarHTML(dialogo.FileName, html, Pie());
            MessageBox.Show("Informe generado en " + dialogo.FileName);
        }

        private void GuardarOrganigrama()
        {
            var dialogo = new SaveFileDialog { Filter = "PDF|*.pdf", FileName = "Organigrama.pdf" };
            if (dialogo.ShowDialog(this) != DialogResult.OK)
                return;
            ReporteOrganigrama.GenerarPDF(dialogo.FileName, ReporteOrganigrama.GenerarReporte(), Pie());
            MessageBox.Show("Organigrama generado en " + dialogo.FileName);
        }

        /// <summary>
        /// Datos.zip (database, version and attachments, encrypted) goes into the chosen folder,
        /// with the report that carries the zip's MD5 beside it.
        /// </summary>
        private void Exportar()
        {
            var dialogo = new FolderBrowserDialog { Description = "Carpeta de destino de la postulación" };
            if (dialogo.ShowDialog(this) != DialogResult.OK)
                return;
            // Makes sure there is one trailing separator: "C:\out\" and "C:\out" both become
            // "C:\out/".
            var carpeta = dialogo.SelectedPath.TrimEnd('/', '\\') + "/";
            // The zip is written first because the report printed next carries its MD5.
            var md5 = Utils.ZipArchivos(carpeta);
            ReporteUtils.GenerarPDF(carpeta + "Informe.pdf", ReporteUtils.GenerarReporte(md5), Pie());
            MessageBox.Show("Postulación exportada en " + carpeta + Environment.NewLine + "Código MD5: " + md5, "Exportar");
        }

        private void Ejecutar(Action accion)
        {
            try
            {
                // The cursor is reset in finally, so it returns to normal after an error too.
                Cursor = Cursors.WaitCursor;
                accion();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                MessageBox.Show("Ocurrió un error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
