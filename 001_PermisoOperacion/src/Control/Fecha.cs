using System;
using System.Globalization;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// A date, stored as yyyy-MM-dd (Convert.ToDateTime reads it back). The check box of the
    /// picker tells a date from an empty field; an empty or unreadable value shows unchecked.
    /// </summary>
    public class Fecha : CampoControl
    {
        private readonly DateTimePicker fecha = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd-MM-yyyy", ShowCheckBox = true };

        public Fecha()
        {
            Poner(fecha);
            fecha.ValueChanged += (s, e) => Cambio();
        }

        protected override string Leer()
        {
            return fecha.Checked ? fecha.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";
        }

        protected override void Escribir(string v)
        {
            DateTime d;
            bool hay = DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || DateTime.TryParse(v, out d);
            if (hay) fecha.Value = d;
            fecha.Checked = hay;
        }
    }

    /// <summary>"SI" or "NO" (field 324 is compared with "SI").</summary>
    public class ComboSiNo : CampoCombo
    {
        public ComboSiNo() { Cargar(Textos("", "SI", "NO")); }
    }

    /// <summary>A check box stored as "SI" when checked and "NO" when not.</summary>
    public class Checkbox : CampoControl
    {
        private readonly CheckBox check = new CheckBox();

        public Checkbox()
        {
            Poner(check);
            check.CheckedChanged += (s, e) => Cambio();
        }

        protected override string Leer() { return check.Checked ? "SI" : "NO"; }
        protected override void Escribir(string v) { check.Checked = v == "SI"; }
    }
}
