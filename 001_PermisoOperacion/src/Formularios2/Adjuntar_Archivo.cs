/*
 * Runs a modal dialog that has the user pick a file, add an optional description and, depending on
 * the tipo and id_catalogo given to the constructor, choose a related record from a combo box.
 * ConfigurarCombobox fills or hides that combo once, right after construction, and the two radio
 * buttons refill it when id_catalogo is 113. Clicking Guardar checks that the needed inputs are
 * present, sets DialogResult to OK, stores filename, descripcion, id_persona and id_registro in
 * public fields and closes the form. The caller reads those fields after ShowDialog returns OK.
 */
using log4net;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion.Formularios2
{
    public class Adjuntar_Archivo : Form
    {
        /// <summary>
        /// Full path of the chosen file, set only when Guardar succeeds; stays "" otherwise.
        /// </summary>
        public string filename = "";
        public string descripcion = "";
        public Adjuntar_Archivo(long id_catalogo, long tipo = 0)
        {
            InitializeComponent();
            // Both values must be stored before ConfigurarCombobox runs, because it branches on
            // them.
            this.tipo = tipo;
            this.id_catalogo = id_catalogo;
            ConfigurarCombobox();

        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = "C:\\";
            openFileDialog.Filter = "Todos los archivos (*.*)|*.*";
            openFileDialog.Title = "Seleccionar Archivo";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the name part is checked, so folders with spaces are accepted while the
                // file name itself is not. For example, "mi informe.pdf" is rejected and
                // "informe_final.pdf" is accepted.
                string nombreArchivo = Path.GetFileName(openFileDialog.FileName);

                // Validar el nombre del archivo
                if (ValidarNombreArchivo(nombreArchivo))
                {
                    // tbFilename is read-only, so this assignment is the only way a path reaches
                    // it.
                    tbFilename.Text = openFileDialog.FileName;
                }
                else
                {
                    MessageBox.Show("El nombre del archivo contiene caracteres no permitidos.\n\n" +
                                    "Caracteres permitidos: Letras (A-Z, a-z), Números (0-9), Puntos (.), Guiones (-), Guiones bajos (_), sin espacios en blanco.",
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private bool ValidarNombreArchivo(string nombreArchivo)
        {
            // Expresión regular para permitir solo letras, números, puntos, guiones, guiones bajos y sin espacios en blanco
            string pattern = @"^[a-zA-Z0-9._-]+$";

            // Validar que el nombre del archivo cumple con los caracteres permitidos
            return System.Text.RegularExpressions.Regex.IsMatch(nombreArchivo, pattern);
        }

        private void ConfigurarCombobox()
        {
            // Branches are tried in order and the first match returns. For example, tipo 1 with
            // any catalog other than 4 falls through to the id_catalogo 113 check at the end.
            if (tipo == 1 && this.id_catalogo == 4)
            {
                List<ComboItem> items = PermisoOperacionNegocio.BussinessObjects.FormularioListaBO.ObtenerListaDeCamposRelacionados(20, 0);
                comboBox1.DataSource = items;
                comboBox1.DisplayMember = "Text";
                comboBox1.ValueMember = "Value";
                return;
            }

            if (tipo == 2)
            {
                List<ComboItem> items = PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonas().Where(p => p.tipo_persona == 1).Select(p =>
                {
                    ComboItem item = new ComboItem();
                    // Each person is shown as "numero_identificacion (tipo_identificacion) |
                    // nombre", and its id is the combo value.
                    item.Text = p.numero_identificacion + " (" + p.tipo_identificacion + ") | " + p.nombre;
                    item.Value = p.id;
                    return item;
                }).ToList();
                comboBox1.DataSource = items;
                comboBox1.DisplayMember = "Text";
                comboBox1.ValueMember = "Value";
                return;
            }

            if (tipo == 3)
            {
                // tipo 3 lists catalog entries for catalogs 39 and 42, and lists persons with
                // tipo_persona 2 for any other catalog.
                if (id_catalogo == 39 || id_catalogo == 42)
                {
                    List<ComboItem> items = PermisoOperacionNegocio.BussinessObjects.FormularioListaBO.ObtenerListaDeCamposRelacionados(21, 0);
                    comboBox1.DataSource = items;
                    comboBox1.DisplayMember = "Text";
                    comboBox1.ValueMember = "Value";
                    return;
                }
                List<ComboItem> items2 = PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonas().Where(p => p.tipo_persona == 2).Select(p =>
                {
                    ComboItem item = new ComboItem();
                    item.Text = p.numero_identificacion + " (" + p.tipo_identificacion + ") | " + p.nombre;
                    item.Value = p.id;
                    return item;
                }).ToList();
                comboBox1.DataSource = items2;
                comboBox1.DisplayMember = "Text";
                comboBox1.ValueMember = "Value";
                return;
            }

            if (tipo == 4)
            {
                List<ComboItem> items = PermisoOperacionNegocio.BussinessObjects.PersonaBO.ObtenerPersonas().Where(p => p.tipo_persona == 3).Select(p =>
                {
                    ComboItem item = new ComboItem();
                    item.Text = p.numero_identificacion + " (" + p.tipo_identificacion + ") | " + p.nombre;
                    item.Value = p.id;
                    return item;
                }).ToList();
                comboBox1.DataSource = items;
                comboBox1.DisplayMember = "Text";
                comboBox1.ValueMember = "Value";
                return;
            }

            if (tipo == 7 || tipo == 15 || tipo == 16)
            {
                List<ComboItem> items = PermisoOperacionNegocio.BussinessObjects.FormularioListaBO.ObtenerListaDeCamposRelacionados(189, 0);
                comboBox1.DataSource = items;
                comboBox1.DisplayMember = "Text";
                comboBox1.ValueMember = "Value";
                return;
            }

            // No branch above matched. Catalog 113 shows the radio-button group and leaves the
            // combo empty until one is chosen. Every other case hides the combo and its label, so
            // nothing needs to be selected.
            if(id_catalogo == 113)
            {
                gbRecursos.Visible = true;
            }
            else
            {
                comboBox1.Visible = false;
                lblCombo.Visible = false;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // tipo 3 is in both idsAccionistas and idsListasDeControl, so both of their assignment
            // blocks below apply to it.
            long[] idsAccionistas = new long[] { 2, 3, 4 };
            long[] idsDerechosRealesYSecundarios = new long[] { 7, 15, 16 };
            long[] idsListasDeControl = new long[] { 3 };

            if (string.IsNullOrEmpty(tbFilename.Text))
            {
                MessageBox.Show("Debe seleccionar un archivo.");
                return;
            }
            // Checks run before any field is set, so a failed check leaves every public result
            // untouched and keeps the dialog open.
            if (idsAccionistas.Contains(tipo) || idsDerechosRealesYSecundarios.Contains(tipo))
            {
                if (comboBox1.SelectedValue == null)
                {
                    MessageBox.Show("Debe seleccionar a quien corresponde el archivo.");
                    return;
                }
            }
            if((this.id_catalogo == 39 || this.id_catalogo == 42 || this.id_catalogo == 4) && comboBox1.SelectedValue == null)
            {
                MessageBox.Show("Debe seleccionar a quien corresponde el archivo.");
                return;
            }
            if (this.id_catalogo == 113 && comboBox1.SelectedValue == null)
            {
                MessageBox.Show("Debe seleccionar un recurso propio o de terceros");
                return;
            }

            // On a modal form this hides the dialog but does not end the method, so the fields
            // below are still filled before the caller resumes.
            this.DialogResult = DialogResult.OK;
            filename = tbFilename.Text;
            descripcion = textBox2.Text;
            if (idsAccionistas.Contains(tipo))
            {
                id_persona = (long)comboBox1.SelectedValue;
            }
            if (idsDerechosRealesYSecundarios.Contains(tipo))
            {
                id_registro = (long)comboBox1.SelectedValue;
            }
            if(this.id_catalogo == 4)
            {
                id_registro = (long)comboBox1.SelectedValue;
            }
            // Worked example: tipo 3 with catalog 39. First id_persona is taken from the combo,
            // then here id_registro gets the same value and id_persona is reset to 0.
            if (idsListasDeControl.Contains(tipo))
            {
                if(this.id_catalogo == 39 || this.id_catalogo == 42)
                {
                    id_registro = (long)comboBox1.SelectedValue;
                    id_persona = 0;
                }
            }
            
            // With catalog 113 the selected resource always goes to id_registro, whatever tipo is.
            if(this.id_catalogo == 113)
            {
                id_registro = (long)comboBox1.SelectedValue;
                id_persona = 0;
            }
            Close();
        }

        /// <summary>
        /// Output fields. When no rule assigns them, they keep their previous value, which is 0
        /// unless the caller set them.
        /// </summary>
        public long id_persona;
        public long id_registro;
        public long id_catalogo;

        /// <summary>
        /// Chooses which combo list is loaded and which output field receives the selection.
        /// </summary>
        private long tipo;

        private void rdbPropios_CheckedChanged(object sender, EventArgs e)
        {
            // This handler does not read Checked, so any change in this button's state reloads the
            // combo with this list.
            List<ComboItem> items = PermisoOperacionNegocio.BussinessObjects.FormularioListaBO.ObtenerListaDeCamposRelacionados(286, 0);
            comboBox1.DataSource = items;
            comboBox1.DisplayMember = "Text";
            comboBox1.ValueMember = "Value";
        }

        private void rdbTerceros_CheckedChanged(object sender, EventArgs e)
        {
            List<ComboItem> items = PermisoOperacionNegocio.BussinessObjects.FormularioListaBO.ObtenerListaDeCamposRelacionados(287, 0);
            comboBox1.DataSource = items;
            comboBox1.DisplayMember = "Text";
            comboBox1.ValueMember = "Value";
        }

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox tbFilename;
        private Button button1;
        private TextBox textBox2;
        private Label label1;
        private ComboBox comboBox1;
        private Label lblCombo;
        private Button button2;
        private RadioButton rdbPropios;
        private RadioButton rdbTerceros;
        private GroupBox gbRecursos;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. gbRecursos starts hidden and is shown only by ConfigurarCombobox.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Adjuntar_Archivo));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tbFilename = new TextBox();
            this.button1 = new Button();
            this.textBox2 = new TextBox();
            this.label1 = new Label();
            this.comboBox1 = new ComboBox();
            this.lblCombo = new Label();
            this.button2 = new Button();
            this.rdbPropios = new RadioButton();
            this.rdbTerceros = new RadioButton();
            this.gbRecursos = new GroupBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbRecursos.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55.78231F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 44.21769F));
            this.tableLayoutPanel1.Controls.Add(this.tbFilename, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 1, 0);
            this.tableLayoutPanel1.Location = new Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(441, 39);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tbFilename
            // 
            this.tbFilename.Anchor = AnchorStyles.Left;
            this.tbFilename.Location = new Point(3, 9);
            this.tbFilename.Name = "tbFilename";
            this.tbFilename.ReadOnly = true;
            this.tbFilename.Size = new Size(239, 20);
            this.tbFilename.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.None;
            this.button1.Location = new Point(271, 8);
            this.button1.Name = "button1";
            this.button1.Size = new Size(143, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Seleccionar Archivo";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(15, 93);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(412, 43);
            this.textBox2.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 77);
            this.label1.Name = "label1";
            this.label1.Size = new Size(170, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Descripción del Archivo (Opcional)";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(16, 215);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(412, 21);
            this.comboBox1.TabIndex = 3;
            // 
            // lblCombo
            // 
            this.lblCombo.AutoSize = true;
            this.lblCombo.Location = new Point(16, 196);
            this.lblCombo.Name = "lblCombo";
            this.lblCombo.Size = new Size(212, 13);
            this.lblCombo.TabIndex = 4;
            this.lblCombo.Text = "Seleccione a quien corresponda el archivo:";
            // 
            // button2
            // 
            this.button2.Location = new Point(314, 273);
            this.button2.Name = "button2";
            this.button2.Size = new Size(113, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Guardar";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // rdbPropios
            // 
            this.rdbPropios.AutoSize = true;
            this.rdbPropios.Location = new Point(6, 19);
            this.rdbPropios.Name = "rdbPropios";
            this.rdbPropios.Size = new Size(108, 17);
            this.rdbPropios.TabIndex = 6;
            this.rdbPropios.TabStop = true;
            this.rdbPropios.Text = "Recursos Propios";
            this.rdbPropios.UseVisualStyleBackColor = true;
            this.rdbPropios.CheckedChanged += new EventHandler(this.rdbPropios_CheckedChanged);
            // 
            // rdbTerceros
            // 
            this.rdbTerceros.AutoSize = true;
            this.rdbTerceros.Location = new Point(120, 19);
            this.rdbTerceros.Name = "rdbTerceros";
            this.rdbTerceros.Size = new Size(115, 17);
            this.rdbTerceros.TabIndex = 7;
            this.rdbTerceros.TabStop = true;
            this.rdbTerceros.Text = "Recursos Terceros";
            this.rdbTerceros.UseVisualStyleBackColor = true;
            this.rdbTerceros.CheckedChanged += new EventHandler(this.rdbTerceros_CheckedChanged);
            // 
            // gbRecursos
            // 
            this.gbRecursos.Controls.Add(this.rdbPropios);
            this.gbRecursos.Controls.Add(this.rdbTerceros);
            this.gbRecursos.Location = new Point(19, 143);
            this.gbRecursos.Name = "gbRecursos";
            this.gbRecursos.Size = new Size(407, 50);
            this.gbRecursos.TabIndex = 8;
            this.gbRecursos.TabStop = false;
            this.gbRecursos.Visible = false;
            // 
            // Adjuntar_Archivo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(465, 354);
            this.Controls.Add(this.gbRecursos);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lblCombo);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Adjuntar_Archivo";
            this.Text = "Adjuntar_Archivo";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbRecursos.ResumeLayout(false);
            this.gbRecursos.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
