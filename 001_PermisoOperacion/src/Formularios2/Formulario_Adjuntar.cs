/*
 * A WinForms user control that lists the attachment catalog for a given tipo in a grid and lets
 * the user attach files per row, manage uploaded files, mark rows as not attaching, and save
 * whether the form is complete. The constructor binds the grid, builds the help notes label, reads
 * the saved completion state and creates the field controls kept in ListaCampos. Grid clicks are
 * routed by column to the attach dialog, the file maintenance dialog or the no-attach update.
 * Counts are refreshed on Load and after maintenance. Saving clears field modified flags, stores
 * the completion flag, then raises OnSave.
 */
using PermisoOperacion.Control;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PermisoOperacion.Formularios2
{
    public class Formulario_Adjuntar : UserControl
    {
        /// <summary>
        /// Passed to the catalog query and to both file dialogs.
        /// </summary>
        long tipo;
        /// <summary>
        /// Filled in the constructor and read by GuardarFormulario, which casts each entry to
        /// CampoBase, so every control Utils.ObtenerCampo returns must derive from it or the loop
        /// throws InvalidCastException.
        /// </summary>
        List<UserControl> ListaCampos = new List<UserControl>();
        int NumeroFormulario;
        /// <summary>
        /// Only tested for being above zero before the saved state is queried.
        /// </summary>
        int FormTotalPreguntas;
        public event EventHandler OnSave;

        private IContainer components = null;
        private OpenFileDialog openFileDialog1;
        private DataGridView dataGridView1;
        private Button btnGuardar;
        private CheckBox checkGuardar;
        private Label label1;
        private DataGridViewTextBoxColumn incremental;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn NombreArchivo;
        private DataGridViewTextBoxColumn Descripcion;
        private DataGridViewButtonColumn Adjuntar;
        private DataGridViewButtonColumn ArchivosSubidos;
        private DataGridViewTextBoxColumn link;
        private DataGridViewTextBoxColumn ReqPostulante;
        private DataGridViewTextBoxColumn ReqRenovante;
        private DataGridViewCheckBoxColumn NoAdjunta;
        private DataGridViewTextBoxColumn ayuda;
        private DataGridViewTextBoxColumn ayuda_num;

        public Formulario_Adjuntar(long tipo, int NumeroFormulario)
        {
            InitializeComponent();
            this.tipo = tipo;
            this.NumeroFormulario = NumeroFormulario;
            // The DataSource must be a List<CatalogoArchivosDTO>, because the next line casts it
            // with as and would dereference null otherwise.
            dataGridView1.DataSource = FormularioAdjuntarBO.ObtenerFormulario(tipo);
            // Entries with a null ayuda are skipped; each remaining note is ayuda_num directly
            // followed by ayuda with no separator, and the notes are shown one per line.
            List<string> notas= (dataGridView1.DataSource as List<CatalogoArchivosDTO>).Where(a => a.ayuda != null).Select(a => a.ayuda_num + a.ayuda ).ToList();
            label1.Text = string.Join(Environment.NewLine, notas.ToArray());
            var campos = FormularioGrillaBO.ObtenerCampos(NumeroFormulario,"", false);
            FormTotalPreguntas = FormularioGrillaBO.ObtenerCantidadFormularios();
            // With a count of zero the saved state is not queried and the box starts unchecked.
            if (FormTotalPreguntas > 0)
            {
                var estadoformUsuario = FormularioGrillaBO.ObtenerEstadoFormulario(this.NumeroFormulario);
                // Only the stored value "S" checks the box, matching what GuardarFormulario
                // writes.
                checkGuardar.Checked = estadoformUsuario.estado == "S";
            }
            else
            {
                checkGuardar.Checked = false;
            }
            foreach (var item in campos)
            {
                // Null related ids and numbers are passed as 0.
                var campo = Utils.ObtenerCampo(item.tipo_dato,
                    item.id_campo_relacionado ?? 0,
                    item.num_campo ?? 0,
                    item.id_campo_relacionado_2 ?? 0,
                    item.num_campo_relacionado_2 ?? 0);

                // In debug mode the name is prefixed with the id in brackets, so id 12 gives
                // "[12]" before the type name.
                campo.SetNombre((Utils.debug ? "[" + item.id.ToString() + "]" : "") + item.nombre_tipo);
                campo.SetDescripcion(item.descripcion);
                campo.SetId(item.id);
                campo.SetValor(item.valor);
                ListaCampos.Add((UserControl)campo);
            }
        }
        private void setNotas()
        {
            // Each row costs two queries keyed by its catalog id: the attached file count and the
            // no-attach flag.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            { 
                long id_catalogo = Convert.ToInt64(row.Cells["id"].Value);
                row.Cells["ArchivosSubidos"].Value = FormularioAdjuntarBO.ContarArchivos(id_catalogo).ToString() + " Archivos Adjuntos";
                row.Cells["NoAdjunta"].Value = FormularioAdjuntarBO.ObtenerEstadoAdjuntaArchivo(id_catalogo);
            }    
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            
            DataGridView view = (DataGridView)sender;

            // RowIndex >= 0 ignores clicks on the header row.
            if (e.ColumnIndex == Adjuntar.Index && e.RowIndex >= 0)
            {
                var id_catalogo = Convert.ToInt64(view.Rows[e.RowIndex].Cells["id"].Value);
                AbrirDialogAdjuntar(id_catalogo, id_catalogo.ToString(), view.Rows[e.RowIndex].Cells["ArchivosSubidos"]);
            }
            else if (e.ColumnIndex == ArchivosSubidos.Index && e.RowIndex >= 0)
            {
                // Modal, so the refresh below runs only after the dialog closes; it reloads counts
                // and flags for every row, not just this one.
                Formulario_Mantenedor_Archivos2 fma = new Formulario_Mantenedor_Archivos2(Convert.ToInt64(view.Rows[e.RowIndex].Cells["id"].Value), this.tipo, null);

                fma.ShowDialog();
                RefrescarCuentaDeArchivos();
            }
            else if (e.ColumnIndex == NoAdjunta.Index && e.RowIndex >= 0)
            {
                DataGridViewCheckBoxCell noadjunta = (view.Rows[e.RowIndex].Cells["NoAdjunta"]) as DataGridViewCheckBoxCell;
                var id_catalogo = Convert.ToInt64(view.Rows[e.RowIndex].Cells["id"].Value);
                // EditingCellFormattedValue is read because during CellContentClick the check
                // box's Value has not yet been committed, while the editing value already holds
                // the toggled state.
                FormularioAdjuntarBO.ActualizarEstadoAdjuntaArchivo((bool)noadjunta.EditingCellFormattedValue, id_catalogo);
            }
        }

        private void AbrirDialogAdjuntar(long id_catalogo, string nombre_archivo, DataGridViewCell c)
        {
            Adjuntar_Archivo faa = new Adjuntar_Archivo(id_catalogo, tipo);

            faa.ShowDialog();
            // One folder per catalog id, e.g. id 7 gives RootDataFolder + "archivos/7/"; it is
            // created even when the dialog is cancelled, and CreateDirectory does nothing if it
            // exists.
            string carpeta = Utils.RootDataFolder + "archivos/" + id_catalogo.ToString() + "/";
            System.IO.Directory.CreateDirectory(carpeta);
            if (faa.DialogResult == DialogResult.OK)
            {
                // The copy, hash and database insert run on a task handed to the Cargando dialog,
                // so the grid cell and the message box are touched from the thread Cargando runs
                // it on (the UI thread).
                bool adjuntado = false;
                Task t = new Task(() =>
                {
                    string path = carpeta + System.IO.Path.GetFileName(faa.filename);

                    // Name clashes get a counter before the extension: report.pdf, then
                    // report(1).pdf, report(2).pdf, until a free name is found.
                    for (var i = 1; System.IO.File.Exists(path); i++)
                    {
                        path = carpeta + System.IO.Path.GetFileNameWithoutExtension(faa.filename) + "(" + i.ToString() + ")" + System.IO.Path.GetExtension(faa.filename);
                    }
                    // The destination file is created before the source is opened, so when the
                    // source cannot be read the empty file is deleted again and no record is
                    // added. The source is only read, and other programs may keep it open.
                    using (FileStream destino = File.OpenWrite(path))
                    {
                        try
                        {
                            using (FileStream fuente = File.Open(faa.filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                fuente.CopyTo(destino);
                            }
                        }
                        catch (UnauthorizedAccessException)
                        {
                            destino.Dispose();
                            File.Delete(path);
                            MessageBox.Show("El sistema no pudo adjuntar el archivo seleccionado, compruebe que el archivo no se encuentra en un directorio protegido.");
                            // Returning here skips AgregarArchivo and the count refresh, and the
                            // success message after the dialog, which depends on adjuntado.
                            return;
                        }
                    }
                    // The hash and size are read from the copy after its stream has been closed by
                    // the using block above.
                    FormularioAdjuntarBO.AgregarArchivo(new ArchivoDTO
                    {
                        nombre_archivo = path,
                        md5 = Utils.getMd5Hash(path),
                        tamaño = (new FileInfo(path)).Length,
                        id_catalogo_archivos = id_catalogo,
                        id_persona = faa.id_persona,
                        id_registro = faa.id_registro,
                        descripcion = faa.descripcion
                    });
                    // The count is queried again after the insert, so the cell shows the stored
                    // total rather than an increment.
                    c.Value = FormularioAdjuntarBO.ContarArchivos(id_catalogo).ToString() + " Archivos Adjuntos";
                    adjuntado = true;
                });
                var cargando = new Cargando("Adjuntando archivo...", t);

                cargando.ShowDialog();
                // adjuntado is read only after ShowDialog returns, once the task has finished or
                // returned early.
                if (adjuntado) MessageBox.Show("Archivo adjunto con exito.");
            }

        }
        /// <summary>
        /// Called on Load and after the maintenance dialog, so counts reflect files added or
        /// removed elsewhere.
        /// </summary>
        private void RefrescarCuentaDeArchivos()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                long id_catalogo = Convert.ToInt64(row.Cells["id"].Value);
                row.Cells["ArchivosSubidos"].Value = FormularioAdjuntarBO.ContarArchivos(id_catalogo).ToString() + " Archivos Adjuntos";
                row.Cells["NoAdjunta"].Value = FormularioAdjuntarBO.ObtenerEstadoAdjuntaArchivo(id_catalogo);
            }
        }

        private void Formulario_Adjuntar_Load(object sender, EventArgs e)
        {
            // Runs after the constructor has bound the DataSource, so the rows already exist.
            RefrescarCuentaDeArchivos();
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Order matters: data is saved, the message box is dismissed, and only then do OnSave
            // subscribers run.
            GuardarFormulario();
            MessageBox.Show("El formulario ha sido guardado con éxito.");
            SaveForm();
        }

        /// <summary>
        /// Public so a caller can save without the button; each field has its modified flag
        /// cleared, and the completion state is sent as "S" or "N".
        /// </summary>
        public void GuardarFormulario()
        {
            var campos = new List<CampoDTO>();
            foreach (CampoBase campo in ListaCampos)
            {
                campos.Add(new CampoDTO
                {
                    id = campo.ObtenerID(),
                    valor = campo.ObtenerValor(),
                    bloquearcampos = ""
                });
                campo.setModificado(false);
            }

            // A single-entry list for this form number, with "S" when the box is checked and "N"
            // otherwise.
            FormularioGrillaBO.GuardarFormularioCompletado(new List<EstadoFormularioDTO>()  {
               new EstadoFormularioDTO(){ numero_formulario = NumeroFormulario,estado = (checkGuardar.Checked ? "S" : "N")}
            });
        }

        private void SaveForm() {
            // With no subscribers the event is skipped rather than invoked on null.
            if (OnSave != null)
            {
                OnSave(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column Names ("id", "ArchivosSubidos", "NoAdjunta") are the keys the code uses to read
        /// cells, while DataPropertyName binds columns to DTO properties; renaming either breaks
        /// those lookups or bindings.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.openFileDialog1 = new OpenFileDialog();
            this.dataGridView1 = new DataGridView();
            this.btnGuardar = new Button();
            this.checkGuardar = new CheckBox();
            this.label1 = new Label();
            this.incremental = new DataGridViewTextBoxColumn();
            this.id = new DataGridViewTextBoxColumn();
            this.NombreArchivo = new DataGridViewTextBoxColumn();
            this.Descripcion = new DataGridViewTextBoxColumn();
            this.Adjuntar = new DataGridViewButtonColumn();
            this.ArchivosSubidos = new DataGridViewButtonColumn();
            this.link = new DataGridViewTextBoxColumn();
            this.ReqPostulante = new DataGridViewTextBoxColumn();
            this.ReqRenovante = new DataGridViewTextBoxColumn();
            this.NoAdjunta = new DataGridViewCheckBoxColumn();
            this.ayuda = new DataGridViewTextBoxColumn();
            this.ayuda_num = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.incremental,
            this.id,
            this.NombreArchivo,
            this.Descripcion,
            this.Adjuntar,
            this.ArchivosSubidos,
            this.link,
            this.ReqPostulante,
            this.ReqRenovante,
            this.NoAdjunta,
            this.ayuda,
            this.ayuda_num});
            this.dataGridView1.Location = new Point(3, 3);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(926, 549);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(706, 617);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(130, 23);
            this.btnGuardar.TabIndex = 1;
            this.btnGuardar.Text = "Guardar y Continuar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // checkGuardar
            // 
            this.checkGuardar.AutoSize = true;
            this.checkGuardar.Location = new Point(567, 623);
            this.checkGuardar.Name = "checkGuardar";
            this.checkGuardar.Size = new Size(133, 17);
            this.checkGuardar.TabIndex = 2;
            this.checkGuardar.Text = "Formulario Completado";
            this.checkGuardar.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new Point(4, 559);
            this.label1.Name = "label1";
            this.label1.Size = new Size(557, 108);
            this.label1.TabIndex = 3;
            // 
            // incremental
            // 
            this.incremental.DataPropertyName = "inc";
            this.incremental.Frozen = true;
            this.incremental.HeaderText = "N°";
            this.incremental.Name = "incremental";
            this.incremental.ReadOnly = true;
            this.incremental.Width = 30;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.FillWeight = 60.9137F;
            this.id.Frozen = true;
            this.id.HeaderText = "Nº";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            this.id.Width = 40;
            // 
            // NombreArchivo
            // 
            this.NombreArchivo.DataPropertyName = "nombre_archivo";
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.NombreArchivo.DefaultCellStyle = dataGridViewCellStyle1;
            this.NombreArchivo.FillWeight = 107.8173F;
            this.NombreArchivo.HeaderText = "Nombre Archivo";
            this.NombreArchivo.Name = "NombreArchivo";
            this.NombreArchivo.ReadOnly = true;
            this.NombreArchivo.Width = 120;
            // 
            // Descripcion
            // 
            this.Descripcion.DataPropertyName = "descripcion";
            this.Descripcion.FillWeight = 107.8173F;
            this.Descripcion.HeaderText = "Descripción";
            this.Descripcion.Name = "Descripcion";
            this.Descripcion.ReadOnly = true;
            this.Descripcion.Width = 190;
            // 
            // Adjuntar
            // 
            this.Adjuntar.FillWeight = 107.8173F;
            this.Adjuntar.HeaderText = "Adjuntar";
            this.Adjuntar.Name = "Adjuntar";
            this.Adjuntar.Resizable = DataGridViewTriState.True;
            this.Adjuntar.SortMode = DataGridViewColumnSortMode.Automatic;
            this.Adjuntar.Text = "Adjuntar";
            this.Adjuntar.UseColumnTextForButtonValue = true;
            // 
            // ArchivosSubidos
            // 
            this.ArchivosSubidos.FillWeight = 107.8173F;
            this.ArchivosSubidos.HeaderText = "Archivos Subidos";
            this.ArchivosSubidos.Name = "ArchivosSubidos";
            this.ArchivosSubidos.Resizable = DataGridViewTriState.True;
            this.ArchivosSubidos.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ArchivosSubidos.Text = "0 Archivos Subidos";
            // 
            // link
            // 
            this.link.DataPropertyName = "link";
            this.link.HeaderText = "link";
            this.link.Name = "link";
            this.link.Visible = false;
            // 
            // ReqPostulante
            // 
            this.ReqPostulante.DataPropertyName = "postulante";
            this.ReqPostulante.HeaderText = "Obligatorio Sociedad Postulante Nueva";
            this.ReqPostulante.Name = "ReqPostulante";
            this.ReqPostulante.ReadOnly = true;
            this.ReqPostulante.Resizable = DataGridViewTriState.True;
            this.ReqPostulante.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ReqRenovante
            // 
            this.ReqRenovante.DataPropertyName = "renovante";
            this.ReqRenovante.HeaderText = "Obligatorio sociedad postulante renovante";
            this.ReqRenovante.Name = "ReqRenovante";
            this.ReqRenovante.ReadOnly = false;
            this.ReqRenovante.Visible = false;
            this.ReqRenovante.Resizable = DataGridViewTriState.True;
            this.ReqRenovante.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NoAdjunta
            // 
            this.NoAdjunta.DataPropertyName = "no_adjunta_archivo";
            this.NoAdjunta.FalseValue = false;
            this.NoAdjunta.FillWeight = 107.8173F;
            this.NoAdjunta.HeaderText = "Indicar si no adjunta archivos";
            this.NoAdjunta.Name = "NoAdjunta";
            this.NoAdjunta.TrueValue = true;
            this.NoAdjunta.Width = 90;
            // 
            // ayuda
            // 
            this.ayuda.DataPropertyName = "ayuda";
            this.ayuda.HeaderText = "ayuda";
            this.ayuda.Name = "ayuda";
            this.ayuda.Visible = false;
            // 
            // ayuda_num
            // 
            this.ayuda_num.DataPropertyName = "ayuda_num";
            this.ayuda_num.HeaderText = "ayuda_num";
            this.ayuda_num.Name = "ayuda_num";
            this.ayuda_num.Visible = false;
            // 
            // Formulario_Adjuntar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkGuardar);
            this.Controls.Add(this.btnGuardar);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Formulario_Adjuntar";
            this.Size = new Size(945, 679);
            this.Load += new EventHandler(this.Formulario_Adjuntar_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
