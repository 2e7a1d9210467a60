/*
 * Shows in a grid the catalogue of files to attach for one value of tipo. Per row, the user can
 * attach a copy of a file, open the files already attached, or mark that no file is attached, and
 * can save a completed flag for form NumeroFormulario. The constructor binds the catalogue and
 * fills the help label. The Load event and the files dialog refresh each row's count and no-attach
 * flag from FormularioAdjuntarBO. Attaching runs CopiarYRegistrar inside a Task handed to
 * Cargando. Saving writes the S/N state, then raises OnSave.
 */
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using PermisoOperacion.Control;
using Ionic.Zip;
using log4net;

namespace PermisoOperacion.Formularios2
{
    public partial class Formulario_Adjuntar2 : UserControl
    {
        /// <summary>
        /// Catalogue type: selects the grid rows in the constructor and is passed to the attach and
        /// files dialogs.
        /// </summary>
        private long tipo;
        /// <summary>
        /// Passed unchanged to Formulario_Mantenedor_Archivos2; the constructor replaces this
        /// one-element array with the caller's.
        /// </summary>
        private long[] tipoPersona = new long[1];
        private int NumeroFormulario;
        /// <summary>
        /// Result of ObtenerCantidadFormularios; when it is zero or less the stored state is not
        /// read and the box starts unchecked.
        /// </summary>
        private int FormTotalPreguntas;
        /// <summary>
        /// Field controls built in the constructor; GuardarFormulario casts each back to CampoBase,
        /// so only CampoBase controls may be added here.
        /// </summary>
        List<UserControl> ListaCampos = new List<UserControl>();
        /// <summary>
        /// Raised by SaveForm after a save from the button.
        /// </summary>
        public event EventHandler OnSave;

        public Formulario_Adjuntar2(long tipo, int NumeroFormulario, Int64[] tipoPersona)
        {
            InitializeComponent();
            this.tipo = tipo;
            this.tipoPersona = tipoPersona;
            this.NumeroFormulario = NumeroFormulario;
            dataGridView1.DataSource = FormularioAdjuntarBO.ObtenerFormulario(tipo);

            // The cast assumes ObtenerFormulario returns a List<CatalogoArchivosDTO>; any other
            // source type gives null and Where throws. Only rows with a non-null ayuda give a help
            // line, with no separator added: ayuda_num 2 and ayuda "texto" give "2texto".
            List<string> ayudas = (dataGridView1.DataSource as List<CatalogoArchivosDTO>)
            .Where(a => a.ayuda != null)
            .Select(a => a.ayuda_num + a.ayuda)
            .ToList();

            label1.Text = String.Join(Environment.NewLine, ayudas);
            List<CampoDTO> Campos = FormularioGrillaBO.ObtenerCampos(NumeroFormulario, "",false);
            FormTotalPreguntas = FormularioGrillaBO.ObtenerCantidadFormularios();
            if (FormTotalPreguntas > 0)
            {
                // The box is checked only when the stored state is exactly "S".
                EstadoFormularioDTO estado = FormularioGrillaBO.ObtenerEstadoFormulario(NumeroFormulario);
                checkGuardar.Checked = estado.estado == "S";
            }
            else
            {
                checkGuardar.Checked = false;
            }

            foreach (CampoDTO campo in Campos)
            {
                // Null relation and number fields of the DTO are passed as 0.
                Control.CampoBase control = Utils.ObtenerCampo(campo.tipo_dato, campo.id_campo_relacionado ?? 0, campo.num_campo ?? 0,campo.id_campo_relacionado_2 ?? 0, campo.num_campo_relacionado_2 ?? 0);
                // In debug mode the field id is prefixed in brackets, e.g. id 7 gives "[7]"
                // followed by nombre_tipo.
                control.SetNombre((Utils.debug ? "[" + campo.id.ToString() +"]" : "") + campo.nombre_tipo);
                control.SetDescripcion(campo.descripcion);
                control.SetId(campo.id);

                control.SetValor(campo.valor);
                ListaCampos.Add((UserControl)control);
            }
        }
        
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView MyGrid = (DataGridView)sender;
            // Every branch requires RowIndex >= 0, so clicks on the header row do nothing; the
            // row's key is read from the hidden id column.
            if (e.ColumnIndex == Adjuntar.Index && e.RowIndex >= 0) // Adjuntar Archivos
            {
                long id_catalogo = Convert.ToInt64(MyGrid.Rows[e.RowIndex].Cells["id"].Value);
                AbrirDialogAdjuntar(id_catalogo, id_catalogo.ToString(), MyGrid.Rows[e.RowIndex].Cells["ArchivosSubidos"]);
            }
            else if (e.ColumnIndex == ArchivosSubidos.Index && e.RowIndex >= 0) // Ver Archivos
            {
                Formulario_Mantenedor_Archivos2 fma = new Formulario_Mantenedor_Archivos2(Convert.ToInt64(MyGrid.Rows[e.RowIndex].Cells["id"].Value), tipo, tipoPersona);
                fma.ShowDialog();
                // Counts and flags may change inside the dialog, so all rows are re-read after it
                // closes.
                RefrescarCuentaDeArchivos();
            }
            else if (e.ColumnIndex == NoAdjunta.Index && e.RowIndex >= 0) // Celda de Doy fe
            {
                DataGridViewCheckBoxCell noAdjunta = MyGrid.Rows[e.RowIndex].Cells["NoAdjunta"] as DataGridViewCheckBoxCell;
                long id_catalogo = Convert.ToInt64(MyGrid.Rows[e.RowIndex].Cells["id"].Value);
                // When CellContentClick fires, the check box click is not yet committed to the
                // cell's Value, so the edited value is read to store the state the user just
                // chose.
                FormularioAdjuntarBO.ActualizarEstadoAdjuntaArchivo((bool)noAdjunta.EditingCellFormattedValue, id_catalogo);
            }

        }

        private void AbrirDialogAdjuntar(long id_catalogo, string nombre_archivo, DataGridViewCell c)
        {
            Adjuntar_Archivo faa = new Adjuntar_Archivo(id_catalogo, tipo);
            faa.ShowDialog();
            // The folder is created whether or not the dialog returns OK; CreateDirectory does
            // nothing when it already exists.
            var carpeta = Utils.RootDataFolder + @"archivos/" + id_catalogo.ToString() + @"/";
            Directory.CreateDirectory(carpeta);
            if (faa.DialogResult == DialogResult.OK )
            {
                string copia = null;
                // The task is created unstarted and handed to Cargando; copia is set inside the
                // lambda and read only after Cargando's modal window closes.
                Task t = new Task(() =>
                {
                    // This runs inside the Task body, so the cell is updated from whatever thread
                    // runs the task (Cargando runs it on the UI thread) rather than from the code
                    // after the dialog closes.
                    copia = CopiarYRegistrar(faa, carpeta, id_catalogo);
                    if (copia != null)
                        c.Value = FormularioAdjuntarBO.ContarArchivos(id_catalogo).ToString() + " Archivos Adjuntos";
                });
                var wnd = new Cargando("Adjuntando archivo...", t);
                wnd.ShowDialog();
                // Shown only when the file was copied and recorded; a refused copy or a failing
                // task shows no success.
                if (copia != null) MessageBox.Show("Archivo adjunto con exito.");
            }
        }

        /// <summary>
        /// The task body of AbrirDialogAdjuntar: copies the file chosen in faa into the folder carpeta
        /// and records it. Returns the copy's path, or null when the source cannot be read.
        /// </summary>
        public static string CopiarYRegistrar(Adjuntar_Archivo faa, string carpeta, long id_catalogo)
        {
            // Collision naming: if "a.pdf" exists the loop tries "a(1).pdf", then "a(2).pdf",
            // until a free name is found; the counter restarts at 1 on each call.
            var nombre_final = carpeta + System.IO.Path.GetFileName(faa.filename);

            int i = 1;
            while (File.Exists(nombre_final))
            {
                nombre_final = carpeta + System.IO.Path.GetFileNameWithoutExtension(faa.filename) + "(" + i + ")" + System.IO.Path.GetExtension(faa.filename);
                i++;
            }

            // Opens the destination before the source, so an UnauthorizedAccessException
            // on the source removes the empty copy again, and no ArchivoDTO is recorded. The
            // source is only read, and other programs may keep it open.
            using (FileStream dest = File.OpenWrite(nombre_final))
            {
                try
                {
                    using (FileStream fuente = File.Open(faa.filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) fuente.CopyTo(dest);
                }
                catch (UnauthorizedAccessException) 
                {
                    // The write stream must be closed before File.Delete, or its open handle keeps
                    // the file from being removed.
                    dest.Dispose();
                    File.Delete(nombre_final);
                    MessageBox.Show("El sistema no pudo adjuntar el archivo seleccionado, compruebe que el archivo no se encuentra en un directorio protegido.");
                    return null;
                }
            }
            // Hash and size are taken from the copy just written, not from the source file.
            // Exceptions other than UnauthorizedAccessException are not caught above and leave the
            // method before this record is made.
            FormularioAdjuntarBO.AgregarArchivo(new ArchivoDTO()
            {
                nombre_archivo = nombre_final,
                md5 = Utils.getMd5Hash(nombre_final),
                tamaño = new FileInfo(nombre_final).Length,
                id_catalogo_archivos = id_catalogo,
                id_persona = faa.id_persona,
                id_registro = faa.id_registro,
                descripcion = faa.descripcion
            });
            return nombre_final;
        }

        /// <summary>
        /// For every grid row, keyed by the hidden id column, re-reads the number of recorded files
        /// and the no-attach flag from FormularioAdjuntarBO.
        /// </summary>
        private void RefrescarCuentaDeArchivos() {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                long id_catalogo = Convert.ToInt64(r.Cells["id"].Value);
                r.Cells["ArchivosSubidos"].Value = FormularioAdjuntarBO.ContarArchivos(id_catalogo).ToString() + " Archivos Adjuntos";
                r.Cells["NoAdjunta"].Value = FormularioAdjuntarBO.ObtenerEstadoAdjuntaArchivo(id_catalogo);
            }
        }

        private void Formulario_Adjuntar_Load(object sender, EventArgs e)
        {
            // Fills each row's count and flag once the control has loaded and the grid is bound.
            RefrescarCuentaDeArchivos();
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Order: store the state, confirm to the user, then notify subscribers through OnSave.
            GuardarFormulario();
            MessageBox.Show("El formulario ha sido guardado con éxito.");
            SaveForm();
        }

        public void GuardarFormulario()
        {
            List<CampoDTO> listaCampos = new List<CampoDTO>();
            foreach (Control.CampoBase campoBase in ListaCampos)
            {
                listaCampos.Add(new CampoDTO()
                {
                    id = campoBase.ObtenerID(),
                    valor = campoBase.ObtenerValor(),
                    bloquearcampos = ""
                });
                // Each field control is marked as unmodified once its id and value are read.
                campoBase.setModificado(false);
            }

            
            // Only this form's completed flag is written: "S" when the box is checked, "N"
            // otherwise.
            FormularioGrillaBO.GuardarFormularioCompletado(new List<EstadoFormularioDTO>() {
                new EstadoFormularioDTO(){
                        numero_formulario = NumeroFormulario,
                        estado = checkGuardar.Checked ? "S" : "N"
                    }
            });

        }
        private void SaveForm()
        {
            // With no subscriber the event is null and nothing is raised.
            if (OnSave != null)
            { //if form-subscriber is registered to OnSave event - send the event
                OnSave(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components, if any, before the base control disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
