/*
 * Lists the files attached to one catalogue entry in a grid and lets the user open a file, edit
 * its description or delete it. The constructor builds the columns, wires the grid events and
 * fills the rows through Cargar. Each row keeps its ArchivoDTO in Tag, which the click and edit
 * handlers read back to reach the file path and the record id. A deletion removes the file and its
 * record, then reloads every row.
 */
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion.Formularios2
{
    /// <summary>
    /// The files attached to one catalogue entry, with owner, description and size. A file can be
    /// opened, its description edited in the grid, or deleted (file and record). tipo and
    /// tiposPersona, those of the attachments section that opens it, are not needed to list them.
    /// </summary>
    public class Formulario_Mantenedor_Archivos2 : Form
    {
        /// <summary>
        /// The catalogue entry whose files are listed; Cargar queries by it on every reload.
        /// </summary>
        private readonly long id_catalogo;
        private readonly DataGridView grilla = new DataGridView();

        public Formulario_Mantenedor_Archivos2(long id_catalogo, long tipo, long[] tiposPersona)
        {
            this.id_catalogo = id_catalogo;
            Text = "Archivos adjuntos: " + FormularioAdjuntarBO.ObtenerCatalogoArchivo(id_catalogo).nombre_archivo;
            ClientSize = new Size(900, 400);
            StartPosition = FormStartPosition.CenterParent;
            grilla.Dock = DockStyle.Fill;
            grilla.AllowUserToAddRows = false;
            grilla.AllowUserToDeleteRows = false;
            grilla.RowHeadersVisible = false;
            grilla.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grilla.Columns.Add("Archivo", "Archivo");
            grilla.Columns.Add("Propietario", "Corresponde a");
            grilla.Columns.Add("Descripcion", "Descripción");
            grilla.Columns.Add("Tamano", "Tamaño (bytes)");
            grilla.Columns.Add(new DataGridViewButtonColumn { Name = "Abrir", HeaderText = "", Text = "Abrir", UseColumnTextForButtonValue = true });
            grilla.Columns.Add(new DataGridViewButtonColumn { Name = "Eliminar", HeaderText = "", Text = "Eliminar", UseColumnTextForButtonValue = true });
            // Every column but Descripcion is read-only, so the CellEndEdit handler below only
            // ever follows a description edit.
            foreach (DataGridViewColumn col in grilla.Columns)
            {
                col.ReadOnly = col.Name != "Descripcion";
            }
            grilla.CellContentClick += grilla_CellContentClick;
            // Each finished edit is saved at once, keyed by the id of the ArchivoDTO in the row's
            // Tag; an empty cell value is stored as an empty string, since Convert.ToString of
            // null gives "".
            grilla.CellEndEdit += (s, e) => FormularioAdjuntarBO.ActualizarDescripcion(((ArchivoDTO)grilla.Rows[e.RowIndex].Tag).id,
                Convert.ToString(grilla.Rows[e.RowIndex].Cells["Descripcion"].Value));
            Controls.Add(grilla);
            // With DialogResult OK the button closes the window when it is shown as a dialog, and
            // as CancelButton the Escape key does the same.
            var cerrar = new Button { Text = "Cerrar", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(cerrar);
            CancelButton = cerrar;
            Cargar();
        }

        /// <summary>
        /// The owner is the persona (id_persona) or the list record (id_registro, column 0, the one
        /// Adjuntar_Archivo offers) the file was attached for; neither gives an empty cell.
        /// </summary>
        private void Cargar()
        {
            // Clearing first lets Cargar run again after a deletion without doubling the rows.
            grilla.Rows.Clear();
            // Persons are read once per load into a table from id to identificador, instead of one
            // query per file.
            var personas = PersonaBO.ObtenerPersonas().ToDictionary(p => p.id, p => p.identificador);
            foreach (ArchivoDTO a in FormularioAdjuntarBO.ObtenerArchivosPorCatalogo(id_catalogo))
            {
                string propietario = "";
                if (a.id_persona != 0)
                {
                    // A persona id missing from the table, for example a person removed after the
                    // file was attached, shows as "Persona eliminada".
                    propietario = personas.ContainsKey(a.id_persona) ? personas[a.id_persona] : "Persona eliminada";
                }
                else if (a.id_registro != 0)
                {
                    propietario = FormularioListaBO.ObtenerValorCampoRelacionado(a.id_registro, 0);
                }
                // Only the file name is shown, while the full path stays in the Tag for opening
                // and deleting; Rows.Add returns the new row's index, which is used to set that
                // Tag.
                int i = grilla.Rows.Add(Path.GetFileName(a.nombre_archivo), propietario, a.descripcion, a.tamaño);
                grilla.Rows[i].Tag = a;
            }
        }

        private void grilla_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column headers come with row index -1 and carry no file.
            if (e.RowIndex < 0) return;
            ArchivoDTO a = (ArchivoDTO)grilla.Rows[e.RowIndex].Tag;
            if (e.ColumnIndex == grilla.Columns["Abrir"].Index)
            {
                // Checking that the file exists first gives a missing file its own message instead
                // of a failed start.
                if (!File.Exists(a.nombre_archivo))
                {
                    MessageBox.Show("No se encuentra el archivo: " + a.nombre_archivo);
                    return;
                }
                // Opened with the program the system associates with it; without one, say so.
                try { Process.Start(a.nombre_archivo); }
                catch (Win32Exception) { MessageBox.Show("No hay un programa para abrir el archivo: " + a.nombre_archivo); }
            }
            else if (e.ColumnIndex == grilla.Columns["Eliminar"].Index
                && MessageBox.Show("¿Desea eliminar el archivo " + Path.GetFileName(a.nombre_archivo) + "?", "Eliminar archivo", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The file and its record are removed before the grid is rebuilt, so the deleted
                // row disappears.
                FormularioAdjuntarBO.EliminarArchivo(a.nombre_archivo, a.id);
                Cargar();
            }
        }
    }
}
