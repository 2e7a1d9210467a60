namespace PermisoOperacion.Formularios2
{
    partial class Formulario_Adjuntar2
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnGuardar = new System.Windows.Forms.Button();
            this.checkGuardar = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.incremental = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NombreArchivo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Descripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Adjuntar = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ArchivosSubidos = new System.Windows.Forms.DataGridViewButtonColumn();
            this.link = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReqPostulante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReqRenovante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NoAdjunta = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ayuda_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ayuda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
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
            this.ayuda_num,
            this.ayuda});
            this.dataGridView1.Location = new System.Drawing.Point(3, 3);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(926, 549);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new System.Drawing.Point(706, 617);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new System.Drawing.Size(130, 23);
            this.btnGuardar.TabIndex = 1;
            this.btnGuardar.Text = "Guardar y Continuar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new System.EventHandler(this.btnGuardar_Click);
            // 
            // checkGuardar
            // 
            this.checkGuardar.AutoSize = true;
            this.checkGuardar.Location = new System.Drawing.Point(567, 623);
            this.checkGuardar.Name = "checkGuardar";
            this.checkGuardar.Size = new System.Drawing.Size(133, 17);
            this.checkGuardar.TabIndex = 2;
            this.checkGuardar.Text = "Formulario Completado";
            this.checkGuardar.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 571);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(557, 108);
            this.label1.TabIndex = 4;
            // 
            // incremental
            // 
            this.incremental.DataPropertyName = "inc";
            this.incremental.HeaderText = "N°";
            this.incremental.Name = "incremental";
            this.incremental.ReadOnly = true;
            this.incremental.Width = 30;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.FillWeight = 60.9137F;
            this.id.HeaderText = "Nº";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            this.id.Width = 40;
            // 
            // NombreArchivo
            // 
            this.NombreArchivo.DataPropertyName = "nombre_archivo";
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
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
            this.Descripcion.Width = 210;
            // 
            // Adjuntar
            // 
            this.Adjuntar.FillWeight = 107.8173F;
            this.Adjuntar.HeaderText = "Adjuntar";
            this.Adjuntar.Name = "Adjuntar";
            this.Adjuntar.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Adjuntar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Adjuntar.Text = "Adjuntar";
            this.Adjuntar.UseColumnTextForButtonValue = true;
            // 
            // ArchivosSubidos
            // 
            this.ArchivosSubidos.FillWeight = 107.8173F;
            this.ArchivosSubidos.HeaderText = "Archivos Subidos";
            this.ArchivosSubidos.Name = "ArchivosSubidos";
            this.ArchivosSubidos.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ArchivosSubidos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ArchivosSubidos.Text = "0 Archivos Subidos";
            this.ArchivosSubidos.Width = 120;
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
            this.ReqPostulante.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ReqPostulante.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ReqRenovante
            // 
            this.ReqRenovante.DataPropertyName = "renovante";
            this.ReqRenovante.HeaderText = "Obligatorio sociedad postulante renovante";
            this.ReqRenovante.Name = "ReqRenovante";
            this.ReqRenovante.ReadOnly = true;
            this.ReqRenovante.Visible = false;
            this.ReqRenovante.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ReqRenovante.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            // ayuda_num
            // 
            this.ayuda_num.DataPropertyName = "ayuda_num";
            this.ayuda_num.HeaderText = "ayuda_num";
            this.ayuda_num.Name = "ayuda_num";
            this.ayuda_num.Visible = false;
            // 
            // ayuda
            // 
            this.ayuda.DataPropertyName = "ayuda";
            this.ayuda.HeaderText = "ayuda";
            this.ayuda.Name = "ayuda";
            this.ayuda.Visible = false;
            // 
            // Formulario_Adjuntar2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkGuardar);
            this.Controls.Add(this.btnGuardar);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Formulario_Adjuntar2";
            this.Size = new System.Drawing.Size(935, 679);
            this.Load += new System.EventHandler(this.Formulario_Adjuntar_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnGuardar;
        private System.Windows.Forms.CheckBox checkGuardar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn incremental;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn NombreArchivo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Descripcion;
        private System.Windows.Forms.DataGridViewButtonColumn Adjuntar;
        private System.Windows.Forms.DataGridViewButtonColumn ArchivosSubidos;
        private System.Windows.Forms.DataGridViewTextBoxColumn link;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReqPostulante;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReqRenovante;
        private System.Windows.Forms.DataGridViewCheckBoxColumn NoAdjunta;
        private System.Windows.Forms.DataGridViewTextBoxColumn ayuda_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn ayuda;
    }
}
