namespace PermisoOperacion.Formularios
{
    partial class Adjuntar
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Adjuntar));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btAdjuntar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // btAdjuntar
            // 
            this.btAdjuntar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btAdjuntar.Location = new System.Drawing.Point(99, 93);
            this.btAdjuntar.Name = "btAdjuntar";
            this.btAdjuntar.Size = new System.Drawing.Size(75, 23);
            this.btAdjuntar.TabIndex = 0;
            this.btAdjuntar.Text = "Adjuntar Archivo";
            this.btAdjuntar.UseVisualStyleBackColor = true;
            this.btAdjuntar.Click += new System.EventHandler(this.btAdjuntar_Click);
            // 
            // Adjuntar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.btAdjuntar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Adjuntar";
            this.Text = "Adjuntar";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btAdjuntar;
    }
}
