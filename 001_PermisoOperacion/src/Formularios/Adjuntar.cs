/*
 * Lets the user pick any file with the open-file dialog and copies its bytes into a file of the
 * same name under a relative "prueba/" folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using PermisoOperacionNegocio.BussinessObjects;

namespace PermisoOperacion.Formularios
{
    public partial class Adjuntar : Form
    {

        public Adjuntar()
        {
            InitializeComponent();
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {

        }

        private void btAdjuntar_Click(object sender, EventArgs e)
        {
            // The dialog is reset to open at the C: drive root on every click.
            openFileDialog1.InitialDirectory = "c:\\";


            // Only an OK result copies anything; File.Create truncates any existing file of that
            // name and does not create the prueba folder, so it must exist.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                //Get the path of specified file
                string filePath = "prueba/" + openFileDialog1.SafeFileName;

                //Read the contents of the file into a stream
                using (var fileStream = File.Create(filePath))
                using (var sourceStream = openFileDialog1.OpenFile())
                {
                    sourceStream.CopyTo(fileStream);
                }
            }
        }
    }
}
