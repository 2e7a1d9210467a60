/*
 * A dialog that lists existing persons so that one can be chosen and linked to a parent with a
 * participation percentage. On load, Refrescar filters PersonaBO.ObtenerPersonas by the person
 * types named in the comma list given to the constructor, and leaves out the parent itself. For
 * relation type 1 the user types a share, and each edit recomputes the bold label as the share in
 * the applicant company. At level 0 that is the typed value itself; otherwise it is the typed
 * value applied to the parent's percentage. Agregar stores the chosen id and both percentages in
 * public fields and closes with OK, so callers read them after ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;

namespace PermisoOperacion.Formularios2.Accionistas.subformularios
{
    public class PersonaExistente : Form
    {
        /// <summary>
        /// Set only when Agregar passes its checks, so it has meaning only after a DialogResult of
        /// OK.
        /// </summary>
        public long id_individuo;
        /// <summary>
        /// porcentaje is the typed share, or the label's share at level 0. porcentaje_sociedad is
        /// always the label's share without "%".
        /// </summary>
        public string porcentaje = "";
        public string porcentaje_sociedad = "";

        /// <summary>
        /// The parent's share of the applicant company, used to scale the typed share when the
        /// dialog is not at level 0.
        /// </summary>
        decimal porcentajePadre;
        bool Nivel0;
        long id_padre;
        long tipo_relacion;
        /// <summary>
        /// Split from the constructor string. An empty string gives one empty entry, which matches
        /// no type, so the grid is then empty.
        /// </summary>
        string[] tiposMostar;

        private IContainer components = null;
        private DataGridView dataGridView1;
        private Button btAgregar;
        private Button btCancelar;
        private DataGridViewTextBoxColumn Num_id;
        private DataGridViewTextBoxColumn nombre;
        private DataGridViewTextBoxColumn id;
        private TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private TextBox tb_Porcentaje;
        private System.Windows.Forms.Label lbPorcentaje;

        public PersonaExistente(bool Nivel0 = false, long id_padre = 0, long tipo_relacion = 0, decimal porcentajePadre = 0, string tiposMostar = "")
        {
            InitializeComponent();
            this.porcentajePadre = porcentajePadre;
            this.Nivel0 = Nivel0;
            this.id_padre = id_padre;
            this.tipo_relacion = tipo_relacion;
            this.tiposMostar = tiposMostar.Split(',');

            // Only relation type 1 asks for a percentage. Other types hide both the text box and
            // the computed label.
            if (tipo_relacion != 1)
            {
                tb_Porcentaje.Visible = false;
                lbPorcentaje.Visible = false;
            }
        }

        private void PersonaExistente_Load(object sender, EventArgs e)
        {
            Refrescar();
        }

        private void Refrescar()
        {
            dataGridView1.DataSource = null;
            
            List<long> tiposPersona = new List<long>();

            // Any of 1 to 7 brings in all seven types together, so "3,9" shows types 1 to 7 and
            // type 9. Types 8 and 9 are added one by one.
            if (new string[] { "1", "2", "3", "4", "5", "6", "7" }.Any(p => tiposMostar.Contains(p)))
            {
                tiposPersona.AddRange(new long[] { 1, 2, 3, 4, 5, 6, 7 });
            }

            if (tiposMostar.Contains("8"))
            {
                tiposPersona.Add(8);
            }

            if(tiposMostar.Contains("9"))
            {
                tiposPersona.Add(9);
            }

            // Leaves out the parent's own record and binds the remaining rows to the grid's three
            // columns.
            var datos = PersonaBO.ObtenerPersonas().Where(p => p.id != id_padre && tiposPersona.Contains(p.tipo_persona))
                .Select(p => new FilaPersona<long, string, string>(p.id, p.nombre, p.numero_identificacion))
                .ToList();

            dataGridView1.DataSource = datos;
        }


        private void btAgregar_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 0)
            {
                MessageBox.Show("Debe seleccionar una persona para agregar.");
                return;
            }

            // At level 0 this check is skipped. The empty box still fails at the next check,
            // because the label then holds only "%".
            if (string.IsNullOrWhiteSpace(tb_Porcentaje.Text) && !Nivel0 && tipo_relacion == 1)
            {
                MessageBox.Show("Debe ingresar el porcentaje de participación en la sociedad.");
                return;
            }

            // Once a share is typed the label ends in "%", so it is checked without it.
            if (string.IsNullOrWhiteSpace(lbPorcentaje.Text.Replace("%", "")) && tipo_relacion == 1)
            {
                MessageBox.Show("Debe ingresar el porcentaje de participación en la sociedad postulante.");
                return;
            }


            // The hidden id column holds the person id, and the cast requires the cell to hold a
            // long.
            id_individuo =(long)(dataGridView1.SelectedRows[0].Cells["id"].Value);
            porcentaje = Nivel0 ? lbPorcentaje.Text.Replace("%","") : tb_Porcentaje.Text;
            porcentaje_sociedad = lbPorcentaje.Text.Replace("%", "");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(sender is TextBox)) return;

            TextBox tb = sender as TextBox;

            // Only digits, backspace (char 8) and a comma used as the decimal separator are
            // accepted. A second comma is rejected in the next branch.
            if ((!Char.IsNumber(e.KeyChar))
                && (e.KeyChar != (char)8) && (e.KeyChar != ','))
            {
                e.Handled = true;
                return;
            }
            else if (e.KeyChar == ',' && tb.Text.IndexOf(',') != -1)
            {
                e.Handled = true;
                return;
            }
        }

        private void tb_Leave(object sender, EventArgs e)
        {
            if (!(sender is TextBox)) return;

            TextBox tb = sender as TextBox;

            // A trailing comma is dropped, so "12," becomes "12" and "," alone becomes "". A
            // leading comma gets a zero, so ",5" becomes "0,5".
            if (tb.Text.EndsWith(","))
            {
                tb.Text = tb.Text.Replace(",", "");
                return;
            }
            if (tb.Text.StartsWith(","))
            {
                tb.Text = "0" + tb.Text;
                return;
            }
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tb_Porcentaje_TextChanged(object sender, EventArgs e)
        {
            if (Nivel0)
            {
                lbPorcentaje.Text = tb_Porcentaje.Text + "%";
            }
            else
            {
                // With a parent share of 40 and a typed 50, the label shows 40 * (50 / 100) = 20
                // followed by "%".
                lbPorcentaje.Text = (porcentajePadre * (Utils.StringToDecimal(tb_Porcentaje.Text) / 100)) + "%";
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
        /// Places the grid with its hidden id column, the percentage table below it and the Agregar
        /// and Cancelar buttons. It also wires the text box's KeyPress, Leave and TextChanged
        /// handlers and the Load event that calls Refrescar.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.Num_id = new DataGridViewTextBoxColumn();
            this.nombre = new DataGridViewTextBoxColumn();
            this.id = new DataGridViewTextBoxColumn();
            this.btAgregar = new Button();
            this.btCancelar = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_Porcentaje = new TextBox();
            this.lbPorcentaje = new System.Windows.Forms.Label();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Num_id,
            this.nombre,
            this.id});
            this.dataGridView1.Location = new Point(12, 12);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(519, 360);
            this.dataGridView1.TabIndex = 0;
            // 
            // Num_id
            // 
            this.Num_id.DataPropertyName = "numero_identificacion";
            this.Num_id.HeaderText = "Número de Identificación";
            this.Num_id.MinimumWidth = 150;
            this.Num_id.Name = "Num_id";
            this.Num_id.ReadOnly = true;
            this.Num_id.Width = 200;
            // 
            // nombre
            // 
            this.nombre.DataPropertyName = "nombre";
            this.nombre.HeaderText = "Nombre o Razón Social";
            this.nombre.MinimumWidth = 250;
            this.nombre.Name = "nombre";
            this.nombre.ReadOnly = true;
            this.nombre.Width = 250;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            // 
            // btAgregar
            // 
            this.btAgregar.Location = new Point(450, 534);
            this.btAgregar.Name = "btAgregar";
            this.btAgregar.Size = new Size(86, 23);
            this.btAgregar.TabIndex = 1;
            this.btAgregar.Text = "Agregar";
            this.btAgregar.UseVisualStyleBackColor = true;
            this.btAgregar.Click += new EventHandler(this.btAgregar_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.Location = new Point(358, 534);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new Size(86, 23);
            this.btCancelar.TabIndex = 2;
            this.btCancelar.Text = "Cancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            this.btCancelar.Click += new EventHandler(this.btCancelar_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45.47206F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 54.52794F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_Porcentaje, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbPorcentaje, 1, 1);
            this.tableLayoutPanel1.Location = new Point(12, 378);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(519, 100);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(128, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Porcentaje Participación :";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 68);
            this.label2.Name = "label2";
            this.label2.Size = new Size(229, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Porcentaje Participación Sociedad Postulante :";
            // 
            // tb_Porcentaje
            // 
            this.tb_Porcentaje.Anchor = AnchorStyles.Left;
            this.tb_Porcentaje.Location = new Point(238, 15);
            this.tb_Porcentaje.Name = "tb_Porcentaje";
            this.tb_Porcentaje.Size = new Size(194, 20);
            this.tb_Porcentaje.TabIndex = 2;
            this.tb_Porcentaje.TextChanged += new EventHandler(this.tb_Porcentaje_TextChanged);
            this.tb_Porcentaje.KeyPress += new KeyPressEventHandler(this.tb_KeyPress);
            this.tb_Porcentaje.Leave += new EventHandler(this.tb_Leave);
            // 
            // lbPorcentaje
            // 
            this.lbPorcentaje.Anchor = AnchorStyles.Left;
            this.lbPorcentaje.AutoSize = true;
            this.lbPorcentaje.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbPorcentaje.Location = new Point(238, 68);
            this.lbPorcentaje.Name = "lbPorcentaje";
            this.lbPorcentaje.Size = new Size(14, 13);
            this.lbPorcentaje.TabIndex = 3;
            this.lbPorcentaje.Text = "0";
            // 
            // PersonaExistente
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(569, 569);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btCancelar);
            this.Controls.Add(this.btAgregar);
            this.Controls.Add(this.dataGridView1);
            this.Name = "PersonaExistente";
            this.Text = "PersonaExistente";
            this.Load += new EventHandler(this.PersonaExistente_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
