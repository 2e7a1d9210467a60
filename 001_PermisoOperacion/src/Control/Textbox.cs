using System;
using System.Globalization;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// Free text; a field taller than the default row becomes multi-line, and tamaño limits its
    /// length.
    /// </summary>
    public class Textbox : CampoControl
    {
        protected readonly TextBox caja = new TextBox();

        public Textbox()
        {
            Poner(caja);
            caja.TextChanged += (s, e) => Cambio();
        }

        protected override string Leer() { return caja.Text; }
        protected override void Escribir(string v) { caja.Text = v ?? ""; }

        public override void SetAltura(long? l)
        {
            base.SetAltura(l);
            if (Height > 50)
            {
                caja.Multiline = true;
                caja.ScrollBars = ScrollBars.Vertical;
                caja.Height = Height - 8;
            }
        }

        public override void SetTamaño(long? t)
        {
            if (t != null && t > 0) caja.MaxLength = (int)t;
        }
    }

    /// <summary>Shows its text without input; the stored value is kept as it is.</summary>
    public class SoloTexto : CampoControl
    {
        private readonly Label texto = new Label { AutoSize = false, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public SoloTexto()
        {
            Poner(texto);
            texto.Dock = DockStyle.Fill;
        }

        protected override string Leer() { return texto.Text; }
        protected override void Escribir(string v) { texto.Text = v ?? ""; }
        public override void Bloqueado(bool b) { }
    }

    /// <summary>
    /// A number typed in a text box. Other characters are refused as they are typed; text that
    /// still does not parse (pasted) is marked and stored as empty. Valid text is stored as the
    /// parsed number.
    /// </summary>
    public abstract class CampoNumerico : Textbox
    {
        protected CampoNumerico()
        {
            caja.TextAlign = HorizontalAlignment.Right;
            caja.KeyPress += (s, e) =>
            {
                if (char.IsControl(e.KeyChar) || Permitido(e)) { Error(null); return; }
                e.Handled = true;
                Error(Mensaje);
            };
            caja.TextChanged += (s, e) => Error(Leer() == "" && caja.Text.Trim() != "" ? Mensaje : null);
        }

        protected abstract string Mensaje { get; }
        protected abstract bool Permitido(KeyPressEventArgs e);
        /// <summary>The number as stored, or null when the text is not one.</summary>
        protected abstract string Normalizar(string texto);

        protected override string Leer()
        {
            var t = caja.Text.Trim();
            return t == "" ? "" : (Normalizar(t) ?? "");
        }
    }

    public class Numero : CampoNumerico
    {
        protected override string Mensaje => "Ingrese solo números enteros.";
        protected override bool Permitido(KeyPressEventArgs e) { return char.IsDigit(e.KeyChar) || e.KeyChar == '-'; }

        protected override string Normalizar(string t)
        {
            long n;
            return long.TryParse(t, out n) ? n.ToString() : null;
        }
    }

    /// <summary>An amount in whole pesos; thousands dots and "$" may be typed and are dropped.</summary>
    public class Moneda : CampoNumerico
    {
        protected override string Mensaje => "Ingrese un monto en pesos, sin decimales.";
        protected override bool Permitido(KeyPressEventArgs e) { return char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == '$' || e.KeyChar == ' '; }

        protected override string Normalizar(string t)
        {
            long n;
            return long.TryParse(t.Replace("$", "").Replace(".", "").Replace(" ", ""), out n) && n >= 0 ? n.ToString() : null;
        }
    }

    /// <summary>
    /// A decimal number with the decimal mark of the current culture (the comma of es-CL), typed
    /// once; the readers parse with that culture, in which a dot groups thousands.
    /// </summary>
    public class Decimal : CampoNumerico
    {
        private static string Marca => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        protected override string Mensaje => "Ingrese un número (use " + Marca + " para los decimales).";

        protected override bool Permitido(KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == Marca) return !caja.Text.Contains(Marca);
            return char.IsDigit(e.KeyChar) || e.KeyChar == '-';
        }

        protected override string Normalizar(string t)
        {
            decimal d;
            return decimal.TryParse(t, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out d) ? d.ToString(CultureInfo.CurrentCulture) : null;
        }
    }
}
