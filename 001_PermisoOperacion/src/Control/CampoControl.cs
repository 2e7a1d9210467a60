using PermisoOperacion.HelperForms;
using PermisoOperacionNegocio;
using System;
using System.Collections.Generic;
using System.Linq;
using PermisoOperacionNegocio.DTO;
using System.Drawing;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// Common layout and members of the field controls: name, input slot, help icon, description
    /// and attachments button in one row. A subclass places its input with Poner and reads and
    /// writes its value through Leer and Escribir; it calls Cambio when the user changes it.
    /// </summary>
    public abstract class CampoControl : UserControl, CampoBase
    {
        protected readonly TableLayoutPanel tabla = new TableLayoutPanel();
        protected readonly Label nombre = new Label(), descripcion = new Label();
        protected readonly Label ayuda = new Label();
        protected readonly Button archivo = new Button();
        private readonly ToolTip aviso = new ToolTip();
        protected System.Windows.Forms.Control entrada;
        private bool modificado;
        /// <summary>True while the value is written from code, so that no change is reported.</summary>
        protected bool cargando;
        private AuxProperties aux = new AuxProperties();
        private long id;

        public event EventHandler OnChange;

        protected CampoControl()
        {
            Size = new Size(1000, 50);
            tabla.Dock = DockStyle.Fill;
            tabla.ColumnCount = 5;
            foreach (float ancho in new float[] { 30F, 25F, 5F, 30F, 10F })
                tabla.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ancho));
            tabla.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            nombre.Dock = descripcion.Dock = DockStyle.Fill;
            nombre.TextAlign = descripcion.TextAlign = ContentAlignment.MiddleLeft;
            descripcion.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            descripcion.ForeColor = SystemColors.ControlDarkDark;
            ayuda.Text = "?";
            ayuda.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            ayuda.ForeColor = Color.RoyalBlue;
            ayuda.Anchor = AnchorStyles.None;
            ayuda.AutoSize = true;
            ayuda.Cursor = Cursors.Hand;
            ayuda.Visible = false;
            ayuda.Click += (s, e) => DialogTip.GetInstance(ayuda.Tag.ToString()).ShowDialog(this);
            archivo.Anchor = AnchorStyles.None;
            archivo.AutoSize = true;
            archivo.Visible = false;
            tabla.Controls.Add(nombre, 0, 0);
            tabla.Controls.Add(ayuda, 2, 0);
            tabla.Controls.Add(descripcion, 3, 0);
            tabla.Controls.Add(archivo, 4, 0);
            Controls.Add(tabla);
        }

        /// <summary>Places the input of the field in its column.</summary>
        protected void Poner(System.Windows.Forms.Control c)
        {
            entrada = c;
            c.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tabla.Controls.Add(c, 1, 0);
        }

        protected abstract string Leer();
        protected abstract void Escribir(string v);

        /// <summary>Called by the subclass when its value changed; a change made from code is not reported.</summary>
        protected void Cambio()
        {
            if (cargando) return;
            modificado = true;
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        public long ObtenerID() { return id; }
        public string ObtenerValor() { return Leer(); }
        public void SetNombre(string n) { nombre.Text = n; }
        public void SetDescripcion(string d) { descripcion.Text = d; }
        public void SetId(long id) { this.id = id; }
        public void SetDrawing(Point p) { Location = p; }

        public void SetValor(string v)
        {
            cargando = true;
            try { Escribir(v); }
            finally { cargando = false; }
        }

        public virtual void Bloqueado(bool b)
        {
            if (entrada == null) return;
            entrada.Enabled = !b;
            entrada.BackColor = b ? Color.LightGray : SystemColors.Window;
        }

        public virtual void SetAltura(long? l)
        {
            if (l != null && l != 0) Height = (int)l;
        }

        public void SetAyuda(string texto)
        {
            ayuda.Visible = !string.IsNullOrEmpty(texto);
            ayuda.Tag = texto;
        }

        public void SetArchivo(long? id) { Utils.ConfigurarBotonArchivoAValidar(archivo, id); }
        public virtual void SetTamaño(long? t) { }
        public void setModificado(bool m) { modificado = m; }
        public bool getModificado() { return modificado; }

        /// <summary>Missing scripts become "", since ScriptUtils runs OnChange for any changed field.</summary>
        public virtual void SetAux(string texto)
        {
            aux = Utils.GetAuxProperties(texto);
            aux.OnChange = aux.OnChange ?? "";
            aux.TickScript = aux.TickScript ?? "";
            aux.ValueScript = aux.ValueScript ?? "";
        }

        public AuxProperties GetAux() { return aux; }

        /// <summary>Marks the input in red with the message as its tooltip; null clears the mark.</summary>
        protected void Error(string mensaje)
        {
            entrada.BackColor = mensaje == null ? SystemColors.Window : Color.MistyRose;
            aviso.SetToolTip(entrada, mensaje);
            if (mensaje != null) aviso.Show(mensaje, entrada, 0, entrada.Height, 2500);
        }
    }
}

namespace PermisoOperacion.Control
{
    /// <summary>
    /// A drop-down list of entries. The value is the entry's text, or with porId its numeric
    /// Value (a record or person id). With DropDownStyle.DropDown the user may also type a value
    /// not in the list.
    /// </summary>
    public abstract class CampoCombo : CampoControl
    {
        protected readonly ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private List<ComboItem> items = new List<ComboItem>();
        private readonly bool porId;

        protected CampoCombo(bool porId = false)
        {
            this.porId = porId;
            Poner(combo);
            combo.SelectedIndexChanged += (s, e) => { if (combo.DropDownStyle == ComboBoxStyle.DropDownList) Cambio(); };
            combo.TextChanged += (s, e) => { if (combo.DropDownStyle == ComboBoxStyle.DropDown) Cambio(); };
        }

        protected static IEnumerable<ComboItem> Textos(params string[] textos)
        {
            return textos.Select(t => new ComboItem { Text = t });
        }

        /// <summary>Replaces the entries, keeping the value when it is still among them.</summary>
        protected void Cargar(IEnumerable<ComboItem> lista)
        {
            string v = Leer();
            bool estabaCargando = cargando;
            cargando = true;
            items = lista.ToList();
            combo.Items.Clear();
            combo.Items.AddRange(items.Select(i => (object)(i.Text ?? "")).ToArray());
            Seleccionar(v);
            cargando = estabaCargando;
        }

        private string Valor(ComboItem i) { return porId ? i.Value.ToString() : i.Text ?? ""; }

        protected override string Leer()
        {
            int i = combo.SelectedIndex;
            if (i >= 0 && i < items.Count && (combo.DropDownStyle == ComboBoxStyle.DropDownList || combo.Text == items[i].Text))
                return Valor(items[i]);
            return combo.DropDownStyle == ComboBoxStyle.DropDown ? combo.Text : "";
        }

        protected override void Escribir(string v) { Seleccionar(v); }

        private void Seleccionar(string v)
        {
            combo.SelectedIndex = items.FindIndex(i => Valor(i) == (v ?? ""));
            if (combo.SelectedIndex < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown) combo.Text = v ?? "";
        }
    }
}
