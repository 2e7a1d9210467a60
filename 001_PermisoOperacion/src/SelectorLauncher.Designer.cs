namespace PermisoOperacion
{
    partial class SelectorLauncher
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.PictureBox pictureBox1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectorLauncher));
            this.postulacionesListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btCrearPostulacion = new System.Windows.Forms.Button();
            this.btEliminarPostulacion = new System.Windows.Forms.Button();
            this.btAbrirPostulacion = new System.Windows.Forms.Button();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // postulacionesListBox
            // 
            this.postulacionesListBox.FormattingEnabled = true;
            this.postulacionesListBox.Items.AddRange(new object[] {
            ""});
            this.postulacionesListBox.Location = new System.Drawing.Point(25, 132);
            this.postulacionesListBox.Name = "postulacionesListBox";
            this.postulacionesListBox.Size = new System.Drawing.Size(373, 225);
            this.postulacionesListBox.TabIndex = 0;
            this.postulacionesListBox.SelectedIndexChanged += new System.EventHandler(this.postulacionesListBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Seleccione una postulacion:";
            // 
            // btCrearPostulacion
            // 
            this.btCrearPostulacion.Location = new System.Drawing.Point(250, 363);
            this.btCrearPostulacion.Name = "btCrearPostulacion";
            this.btCrearPostulacion.Size = new System.Drawing.Size(148, 23);
            this.btCrearPostulacion.TabIndex = 7;
            this.btCrearPostulacion.Text = "Crear Nueva Postulación";
            this.btCrearPostulacion.UseVisualStyleBackColor = true;
            this.btCrearPostulacion.Click += new System.EventHandler(this.btCrearPostulacion_Click);
            // 
            // btEliminarPostulacion
            // 
            this.btEliminarPostulacion.Location = new System.Drawing.Point(250, 392);
            this.btEliminarPostulacion.Name = "btEliminarPostulacion";
            this.btEliminarPostulacion.Size = new System.Drawing.Size(148, 23);
            this.btEliminarPostulacion.TabIndex = 8;
            this.btEliminarPostulacion.Text = "Eliminar Postulación";
            this.btEliminarPostulacion.UseVisualStyleBackColor = true;
            this.btEliminarPostulacion.Click += new System.EventHandler(this.btEliminarPostulacion_Click);
            // 
            // btAbrirPostulacion
            // 
            this.btAbrirPostulacion.Location = new System.Drawing.Point(25, 363);
            this.btAbrirPostulacion.Name = "btAbrirPostulacion";
            this.btAbrirPostulacion.Size = new System.Drawing.Size(148, 23);
            this.btAbrirPostulacion.TabIndex = 9;
            this.btAbrirPostulacion.Text = "Abrir Postulación";
            this.btAbrirPostulacion.UseVisualStyleBackColor = true;
            this.btAbrirPostulacion.Click += new System.EventHandler(this.btAbrirPostulacion_Click);
            // 
            // pictureBox1
            // 
            pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            pictureBox1.ImageLocation = "";
            pictureBox1.Location = new System.Drawing.Point(75, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(273, 83);
            pictureBox1.TabIndex = 5;
            pictureBox1.TabStop = false;
            // 
            // SelectorLauncher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 433);
            this.Controls.Add(this.btAbrirPostulacion);
            this.Controls.Add(this.btEliminarPostulacion);
            this.Controls.Add(this.btCrearPostulacion);
            this.Controls.Add(this.label1);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.postulacionesListBox);
            this.Name = "SelectorLauncher";
            this.Text = "Seleccione una postulacion";
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox postulacionesListBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btCrearPostulacion;
        private System.Windows.Forms.Button btEliminarPostulacion;
        private System.Windows.Forms.Button btAbrirPostulacion;
    }
}
