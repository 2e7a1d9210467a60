using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// A read-only value computed from the other fields of the form (the live list given by
    /// SetCampos). It is computed again every second and whenever it is read.
    /// </summary>
    public abstract class CampoCalculado : CampoControl
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(CampoCalculado));
        protected readonly TextBox caja = new TextBox { ReadOnly = true, TextAlign = HorizontalAlignment.Right };
        protected List<UserControl> campos;
        private readonly Timer timer = new Timer { Interval = 1000 };
        private bool calculando;

        protected CampoCalculado()
        {
            Poner(caja);
            timer.Tick += (s, e) => Actualizar();
        }

        public void SetCampos(List<UserControl> campos)
        {
            this.campos = campos;
            Actualizar();
            timer.Start();
        }

        protected abstract string Calcular();

        /// <summary>A failing script leaves the last value shown.</summary>
        protected void Actualizar()
        {
            if (campos == null || calculando) return;
            calculando = true;
            try { caja.Text = Calcular(); }
            catch (Exception e) { log.Error("Error al calcular el campo " + ObtenerID(), e); }
            finally { calculando = false; }
        }

        protected string Ejecutar(string script)
        {
            return string.IsNullOrWhiteSpace(script) ? caja.Text : ScriptUtils.getInstance.ExecuteScript(script, this, campos.Cast<CampoBase>().ToList());
        }

        protected override string Leer() { Actualizar(); return caja.Text; }
        protected override void Escribir(string v) { caja.Text = v ?? ""; }
        public override void Bloqueado(bool b) { }

        public override void SetAux(string texto)
        {
            base.SetAux(texto);
            Actualizar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The sum of the fields whose ids its aux lists, separated by commas.</summary>
    public class Suma : CampoCalculado
    {
        protected override string Calcular()
        {
            var ids = (GetAux().Aux ?? "").Split(',').Select(t => Utils.StringToLong(t.Trim())).ToList();
            return campos.Cast<CampoBase>().Where(c => ids.Contains(c.ObtenerID()))
                .Sum(c => Utils.StringToDecimal(c.ObtenerValor())).ToString(CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The result (ReturnValue) of the field's ValueScript.</summary>
    public class Operacion : CampoCalculado
    {
        protected override string Calcular() { return Ejecutar(GetAux().ValueScript); }
    }

    /// <summary>Runs the field's TickScript every second and shows its ReturnValue.</summary>
    public class Script : CampoCalculado
    {
        protected override string Calcular() { return Ejecutar(GetAux().TickScript); }
    }
}
