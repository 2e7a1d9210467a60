/*
 * Lists, creates, opens and deletes "postulaciones", each a subfolder of
 * Utils.RootPostulacionesFolder holding its own SQLite database under BD/. Creating one copies the
 * template database into the new folder and opens it straight away. Opening points both data roots
 * at the folder, then hides this window while Principal runs modally and shows it again
 * afterwards.
 */
using PermisoOperacion.Formularios;
using PermisoOperacionDatos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PermisoOperacion
{
    public partial class SelectorLauncher : Form
    {
        public SelectorLauncher()
        {
            InitializeComponent();
            refrescarLista();
            
        }

        private void refrescarLista() {
            postulacionesListBox.Items.Clear();
            // Creating the root first keeps GetDirectories from throwing on a first run; it does
            // nothing if the folder exists.
            Directory.CreateDirectory(Utils.RootPostulacionesFolder);
            foreach ( var s in Directory.GetDirectories(Utils.RootPostulacionesFolder)) {
                // Strips the root prefix, so each entry is the folder name and every later path
                // adds "/" back.
                postulacionesListBox.Items.Add(s.Remove(0, Utils.RootPostulacionesFolder.Length));
            }
        }

        private void postulacionesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btCrearPostulacion_Click(object sender, EventArgs e)
        {
            var dialogo = new DialogTexbox("Ingrese nombre postulación:","Ingresar Postulacion");
            if(dialogo.ShowDialog() == DialogResult.OK) {
                var postulacion = dialogo.Texto;
                if (String.IsNullOrWhiteSpace(postulacion)) {
                    MessageBox.Show("Debe ingresar un nombre de postulación.");
                    return;
                }
                // The template is copied from a path relative to the working directory, and only
                // when missing, so entering an existing name keeps its data and just opens it.
                var postulacionSQLitefile = Utils.RootPostulacionesFolder+"/"+postulacion+ "/BD/PermisoOperacion.sqlite";
                Directory.CreateDirectory(Utils.RootPostulacionesFolder + "/" + postulacion+"/BD/");
                if (!File.Exists(postulacionSQLitefile)) {
                    File.Copy(@"BD/PermisoOperacion.sqlite", postulacionSQLitefile);
                }
                refrescarLista();
                abrirPostulacion(postulacion);
            }
        }

        private void abrirPostulacion(string postulacion) {
            // Both roots are set before Principal is constructed, each with a trailing slash.
            Utils.RootDataFolder = Utils.RootPostulacionesFolder + "/" + postulacion+"/";
            PermisoOperacionDatos.RootFolder.RootDataFolder = Utils.RootPostulacionesFolder + "/" + postulacion+ "/";
            this.Hide();
            (new Principal()).ShowDialog();
            this.Show();
        }

        private void btAbrirPostulacion_Click(object sender, EventArgs e)
        {
            // With nothing selected SelectedItem is null, which IsNullOrWhiteSpace rejects.
            var postulacion = (string)postulacionesListBox.SelectedItem;
            if (String.IsNullOrWhiteSpace(postulacion)) { MessageBox.Show("Debe seleccionar una postulación."); return; }

            abrirPostulacion(postulacion);
        }

        private void btEliminarPostulacion_Click(object sender, EventArgs e)
        {
            var postulacion = (string)postulacionesListBox.SelectedItem;
            if (String.IsNullOrWhiteSpace(postulacion)) { MessageBox.Show("Debe seleccionar una postulación."); return; }
            // Only Yes deletes; No and Cancel both fall through to the refresh. The recursive
            // delete removes the database together with everything else in the folder.
            if (MessageBox.Show("Confirme que desea eliminar esta postulación.","Atención!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk)==DialogResult.Yes) {
                Directory.Delete(Utils.RootPostulacionesFolder + "/" + postulacion +"/", true);
            }
            refrescarLista();
        }
    }
}
