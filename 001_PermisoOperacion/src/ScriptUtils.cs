/*
 * Runs form-field JavaScript in a V8 engine that is created and disposed on every call, so no
 * script state carries over between calls. Each engine exposes the triggering field's value as
 * ValorCampo, an empty ReturnValue slot and a Formulario whose public methods become bare globals.
 * ExecuteChangeScript runs the field's OnChange script for its side effects. ExecuteScript runs a
 * given script and returns whatever the script left in ReturnValue.
 */
using log4net;
using Microsoft.ClearScript;
using Microsoft.ClearScript.V8;
using PermisoOperacion.Control;
using PermisoOperacionNegocio.BussinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion {
    public class ScriptUtils {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static ScriptUtils instance;
        /// <summary>
        /// Lazily creates one shared instance on first read; the class holds no per-call state.
        /// </summary>
        public static ScriptUtils getInstance {
            get {
                if (instance == null) {
                    instance = new ScriptUtils();
                }
                return instance;
            }
        }


        public void ExecuteChangeScript(List<CampoBase> campos, CampoBase campo, Boolean IsFormLoad = false) {
            using (var engine = new V8ScriptEngine()) {
                // Lets an OnChange script tell the initial form load apart from a later change.
                engine.Script.IsFormLoad = IsFormLoad;
                engine.Script.ReturnValue = "";
                // GlobalMembers makes Formulario's methods callable without a prefix, e.g.
                // CamposVisible(false, 12, 13) rather than Form.CamposVisible(...).
                engine.AddHostObject("Form", HostItemFlags.GlobalMembers, new Formulario(campos, campo));
                engine.AddHostObject("Log", HostItemFlags.GlobalMembers, log);

                engine.Script.ValorCampo = campo.ObtenerValor();
                engine.AddHostType("Console", typeof(Console));


                // ReturnValue is initialised above but never read here, so only side effects on
                // the form matter.
                engine.Execute(campo.GetAux().OnChange);
            }

        }

        public string ExecuteScript(string Script, CampoBase campo, List<CampoBase> campos) {
            using (var engine = new V8ScriptEngine()) {
                engine.Script.ReturnValue = "";
                engine.AddHostObject("Form", HostItemFlags.GlobalMembers, new Formulario(campos, campo));
                // Lista fields always present an empty ValorCampo to the script instead of their
                // own value.
                if (campo is Lista) {
                    engine.Script.ValorCampo = "";
                } else {
                    engine.Script.ValorCampo = campo.ObtenerValor();
                }
                engine.AddHostType("Console", typeof(Console));

                engine.Execute(Script);

                // Appending "" turns any value the script stored into a string; a script that
                // never assigns it yields "".
                return (engine.Script.ReturnValue + "");
            }
        }


        public class Formulario {

            private List<CampoBase> _campos;
            private CampoBase _campo;
            public Formulario(List<CampoBase> campos, CampoBase campo) {
                _campos = campos;
                _campo = campo;
                // A null list becomes empty, so lookups find nothing instead of throwing.
                if (_campos == null) {
                    _campos = new List<CampoBase>();
                }
            }
            public void CamposVisible(Boolean Visible, params long[] campos) {
                // Acts on every field whose ID is in the list; IDs that match no field are
                // ignored, and each match is cast to a WinForms UserControl.
                foreach (var c in _campos.Where(c => campos.Contains(c.ObtenerID()))) {
                    ((System.Windows.Forms.UserControl)c).Visible = Visible;
                }
            }
            public void BloquearCampos(Boolean Bloquear, params long[] campos) {
                foreach (var c in _campos.Where(c => campos.Contains(c.ObtenerID()))) {
                    c.Bloqueado(Bloquear);
                }
            }
            public void CampoSet(string valor, params long[] campos) {
                foreach (var c in _campos.Where(c => campos.Contains(c.ObtenerID()))) {
                    c.SetValor(valor);
                }
            }
            public void CampoFiltrar(String filtro, long idCampo) {
                // SingleOrDefault throws if two fields share the ID and returns null when none
                // does.
                var campo = _campos.SingleOrDefault(c => (idCampo.Equals(c.ObtenerID())));

                if (campo == null) { return; }
                // Only Combobox fields are filtered; any other field type is silently left
                // unchanged.
                if (campo is Combobox) {
                    (campo as Combobox).filtrar(filtro);
                }
            }
            public string ObtenerValorCampo(long idCampo) {
                var campo = _campos.SingleOrDefault(c => (idCampo.Equals(c.ObtenerID())));
                if (campo != null) {
                    return campo.ObtenerValor();
                } else {
                    // IDs not on this form fall back to FormularioGrillaBO, with a null valor
                    // returned as "".
                    return FormularioGrillaBO.ObtenerCampo(idCampo).valor??"";
                }
                
            }
            public decimal ObtenerValorDecimal(long idCampo) {
                decimal resultado;
                // A failed parse leaves resultado at 0, so "" or "abc" yields 0; parsing follows
                // the current culture.
                decimal.TryParse(ObtenerValorCampo(idCampo), out resultado);
                return resultado;
            }
            public decimal ObtenerSumaRegistroLista(long idEncabezado,long numcampo) {
                long idRegistro = 0;
                // When the triggering field is not a Lista, register ID 0 is passed to the sum.
                if (_campo is Lista) {
                    idRegistro = (_campo as Lista).IdRegistro;
                }                
                return FormularioListaBO.ObtenerSumaRegistroLista(idRegistro,idEncabezado, numcampo);
            }
            public CampoBase Campo(long idcampo) {
                return _campos.SingleOrDefault(c => (idcampo.Equals(c.ObtenerID())));
            }
            public List<PermisoOperacionNegocio.DTO.RegistroDTO> ObtenerRegistroLista(long idcampo) {
                return FormularioListaBO.ObtenerRegistros(idcampo);
            }
            public void Alert(String s) {
                MessageBox.Show(s);
            }




        }
    }
}
