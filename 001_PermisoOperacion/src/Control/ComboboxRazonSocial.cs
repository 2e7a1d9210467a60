/*
 * A form field that shows a label, a drop-down of company names from the business layer, a
 * description, an optional help icon and a file button, and implements CampoBase. The constructor
 * loads the list, puts a blank entry first and binds it so that each item's text is both what is
 * shown and what is stored. Valor reads and writes that text. The Set and Obtener methods let a
 * caller set the name, id, position, height, help text and aux properties. A change of selection
 * raises the modified flag, which callers read with getModificado and reset with setModificado.
 */
using PermisoOperacion.HelperForms;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    public class ComboboxRazonSocial : UserControl, CampoBase
    {
        /// <summary>
        /// Set to true on any change of selected index, whether the user makes it or code does so
        /// by setting Valor. It is cleared only through setModificado.
        /// </summary>
        private bool Modificado;
        /// <summary>
        /// Built from the string passed to SetAux by Utils.GetAuxProperties, and null until SetAux
        /// runs.
        /// </summary>
        private PermisoOperacionNegocio.AuxProperties auxProperties;

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label nombre_campo;
        private System.Windows.Forms.Label descripcion;
        private ComboBox comboBox1;
        private PictureBox helpPictureBox;
        private Button button1;

        public string NombreCampo
        {
            get { return nombre_campo.Text; }
            set { nombre_campo.Text = value; }
        }

        public string Descripcion
        {
            get { return descripcion.Text; }
            set { descripcion.Text = value; }
        }

        public long id { get; set; }
    
        /// <summary>
        /// In a drop-down list the Text is the selected item's caption, which is also its value
        /// because both members are bound to Text. The blank first item reads as "".
        /// </summary>
        public string Valor
        {
            get
            {
                if (comboBox1.Text == null)
                {
                    return "";
                }

                return comboBox1.Text;
            }
            set { comboBox1.Text = value; }
        }

        public ComboboxRazonSocial()
        {
            InitializeComponent();
            List <ComboItem> listaCombobox = PermisoOperacionNegocio.BussinessObjects.FormularioListaBO.ObtenerListaRazonSocial();
            // The blank choice goes in before binding, since the combo does not see later changes
            // to a plain list.
            listaCombobox.Insert(0, new ComboItem { Value = 0, Text = "" });
            comboBox1.DataSource = listaCombobox;
            // Both members point at Text, so SelectedValue and the caption are the same company
            // name, and the numeric Value of each item is not used.
            comboBox1.ValueMember = "Text";
            comboBox1.DisplayMember = "Text";
        }

        public long ObtenerID()
        {
            return id;
        }

        public string ObtenerValor()
        {
            return Valor;
        }

        public void SetNombre(string nombre)
        {
            NombreCampo = nombre;
        }

        public void SetDescripcion(string descripcion)
        {
            Descripcion = descripcion;
        }

        public void SetId(long id)
        {
            this.id = id;
        }

        public void SetDrawing(Point p)
        {
            this.Location = p;
        }

        public void SetValor(string v)
        {
            Valor = v;
        }

        /// <summary>
        /// This method only locks the field. Passing false does nothing, so a field that is already
        /// locked stays locked.
        /// </summary>
        public void Bloqueado(bool b)
        {
            if (!b) return;
            comboBox1.Enabled = false;
            comboBox1.BackColor = Color.LightGray;
        }

        /// <summary>
        /// Null or zero keeps the designer height of 50. Any other value is cast to int, so 80
        /// gives a height of 80 pixels.
        /// </summary>
        public void SetAltura(long? l)
        {
            if (l != null && l != 0) 
            {
                this.Height = (int) l;
            }
        }

        /// <summary>
        /// Null or empty help text leaves the icon hidden. Otherwise the text is kept in the icon's
        /// Tag for the click handler.
        /// </summary>
        public void SetAyuda(string ayuda)
        {
            if (!string.IsNullOrEmpty(ayuda))
            {
                this.helpPictureBox.Visible = true;
                this.helpPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
                this.helpPictureBox.Tag = ayuda;
                this.helpPictureBox.Click += new System.EventHandler(this.helpPictureBox_Click);
            }
        }

        private void helpPictureBox_Click(object sender, EventArgs e)
        {
            // Reads back the help text that SetAyuda stored in Tag and shows it modally, with this
            // control as owner.
            DialogTip.GetInstance(helpPictureBox.Tag.ToString()).ShowDialog(this);
        }

        public void SetArchivo(long? id)
        {
            // The button starts hidden in the designer, and Utils decides from the id how it is
            // shown.
            Utils.ConfigurarBotonArchivoAValidar(this.button1, id);
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        public void SetTamaño(long? t)
        {
        }

        public event EventHandler OnChange;

        public void setModificado(bool modificado)
        {
            this.Modificado = modificado;
        }

        public bool getModificado()
        {
            return Modificado;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modificado = true;
        }

        public void SetAux(string aux)
        {
            auxProperties = Utils.GetAuxProperties(aux);
        }

        public PermisoOperacionNegocio.AuxProperties GetAux()
        {
            return auxProperties;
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
        /// Five columns of 30/25/5/30/10 percent hold the name, combo, help icon, description and
        /// file button in a 1000x50 control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Combobox));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.nombre_campo = new System.Windows.Forms.Label();
            this.comboBox1 = new ComboBox();
            this.descripcion = new System.Windows.Forms.Label();
            this.helpPictureBox = new PictureBox();
            this.button1 = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.helpPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10F));
            this.tableLayoutPanel1.Controls.Add(this.nombre_campo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.descripcion, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.helpPictureBox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 4, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(1000, 50);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.Paint += new PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // nombre_campo
            // 
            this.nombre_campo.AutoSize = true;
            this.nombre_campo.Dock = DockStyle.Fill;
            this.nombre_campo.Location = new Point(3, 0);
            this.nombre_campo.Name = "nombre_campo";
            this.nombre_campo.Size = new Size(294, 50);
            this.nombre_campo.TabIndex = 0;
            this.nombre_campo.Text = "label1";
            this.nombre_campo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = AnchorStyles.None;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(303, 14);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(244, 21);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // descripcion
            // 
            this.descripcion.AutoSize = true;
            this.descripcion.Dock = DockStyle.Fill;
            this.descripcion.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.descripcion.ForeColor = SystemColors.ControlDarkDark;
            this.descripcion.Location = new Point(603, 0);
            this.descripcion.Name = "descripcion";
            this.descripcion.Size = new Size(294, 50);
            this.descripcion.TabIndex = 2;
            this.descripcion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // helpPictureBox
            // 
            this.helpPictureBox.Anchor = AnchorStyles.None;
            this.helpPictureBox.Image = ((Image)(resources.GetObject("helpPictureBox.Image")));
            this.helpPictureBox.Location = new Point(565, 15);
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.Size = new Size(20, 20);
            this.helpPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.helpPictureBox.TabIndex = 4;
            this.helpPictureBox.TabStop = false;
            this.helpPictureBox.Visible = false;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.None;
            this.button1.AutoSize = true;
            this.button1.Location = new Point(912, 13);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // Combobox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Combobox";
            this.Size = new Size(1000, 50);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.helpPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
