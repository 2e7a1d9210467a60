/*
 * Drives the field controls of FormularioGrilla2 through their inner WinForms controls and checks
 * what they store in the database and read back. Abrir hosts a form in a shown window, Campo and
 * Entrada find a field and its input control by id, and Guardar presses "Guardar y Continuar"
 * while a timer closes the message box it opens. The tests cover text, number, date, option,
 * place, record and person combos, computed fields, onchange scripts, the key filter of number
 * fields and the reload a regime change triggers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PermisoOperacion.Control;
using PermisoOperacion.Formularios2;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using Xunit;
using C = System.Windows.Forms.Control;

namespace PermisoOperacion.Tests
{
    /// <summary>The field controls as FormularioGrilla2 shows them on the seed template (ids: /tmp/seed-map.md).</summary>
    public class CamposTests : Postulacion
    {
        /// <summary>
        /// Depth first, each control before its descendants. The root itself is not included.
        /// </summary>
        internal static IEnumerable<C> Todos(C c) { return c.Controls.Cast<C>().SelectMany(h => new[] { h }.Concat(Todos(h))); }

        static FormularioGrilla2 Abrir(int numero)
        {
            // A new grid is built on each call, so opening a form again reads what was stored.
            var grilla = new FormularioGrilla2(numero, "Formulario " + numero);
            var ventana = new Form { Width = 1100, Height = 900 };
            ventana.Controls.Add(grilla);
            // The window is shown because Visible is true only when every parent is shown, and the
            // visibility asserts depend on that.
            ventana.Show();
            return grilla;
        }

        /// <summary>
        /// Single throws if the id is missing or appears twice.
        /// </summary>
        static CampoBase Campo(FormularioGrilla2 f, long id) { return Todos(f).OfType<CampoBase>().Single(c => c.ObtenerID() == id); }
        static T Entrada<T>(FormularioGrilla2 f, long id) where T : C { return Todos((C)Campo(f, id)).OfType<T>().First(); }
        /// <summary>
        /// A text not in the list gives IndexOf -1, which clears the combo instead of failing here.
        /// </summary>
        static void Elegir(FormularioGrilla2 f, long id, string texto) { var c = Entrada<ComboBox>(f, id); c.SelectedIndex = c.Items.IndexOf(texto); }
        /// <summary>
        /// Reads the stored value from the database, not from the control.
        /// </summary>
        static string Guardado(long id) { return FormularioGrillaBO.ObtenerCampo(id).valor; }

        /// <summary>"Guardar y Continuar" of the form; the message it shows is closed and returned.</summary>
        static string Guardar(FormularioGrilla2 f)
        {
            string mensaje = null;
            // PerformClick blocks inside the modal message box. The box's message loop still
            // delivers this UI-thread timer's ticks, so a tick can read and close the box and let
            // the click return.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var m in Application.OpenForms.Cast<Form>().Where(v => v.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // Takes the first text longer than 10 characters, from the child controls
                    // first and then from a private msgbox_text field if the type has one. The
                    // result stays null if no box appears.
                    mensaje = Todos(m).Select(x => x.Text).Concat(new[] { (string)m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(m) }).FirstOrDefault(t => !string.IsNullOrEmpty(t) && t.Length > 10);
                    m.Close();
                }
            };
            timer.Start();
            // Throws unless exactly one button has this text.
            f.Controls.Cast<C>().SelectMany(Todos).OfType<Button>().Single(b => b.Text == "Guardar y Continuar").PerformClick();
            timer.Dispose();
            return mensaje;
        }

        [Fact]
        public void TextoYNumerosGuardanLoQueLeenLosLectores()
        {
            var f = Abrir(2);
            Entrada<TextBox>(f, 10).Text = "1500";
            Entrada<TextBox>(f, 13).Text = "5000,50";
            // Stored as "1250000": the currency sign, the space and the thousands dots are
            // dropped.
            Entrada<TextBox>(f, 14).Text = "$ 1.250.000";
            Assert.True(f.estaModificado());
            Guardar(f);
            Assert.False(f.estaModificado());
            Assert.Equal(1500, FormularioGrillaBO.ObtenerValorLong(10));
            Assert.Equal("5000,50", Guardado(13));
            // "5000,50" is stored as typed, and ObtenerValorDecimal reads the comma as the decimal
            // separator.
            Assert.Equal(5000.50m, FormularioGrillaBO.ObtenerValorDecimal(13));
            Assert.Equal("1250000", Guardado(14));
            Assert.Equal("1500", Campo(Abrir(2), 10).ObtenerValor());
        }

        [Fact]
        public void FechaGuardaUnaFechaLegibleYVaciaQuedaVacia()
        {
            var f = Abrir(1);
            var fecha = Entrada<DateTimePicker>(f, 6);
            // The picker counts as having a value only while Checked is true. Unchecking it gives
            // "".
            fecha.Value = new DateTime(2024, 3, 5);
            fecha.Checked = true;
            Guardar(f);
            Assert.Equal(new DateTime(2024, 3, 5), Convert.ToDateTime(Guardado(6)));
            var otra = Abrir(1);
            // The stored value parses back as a date, and the reopened field reports it as
            // yyyy-MM-dd.
            Assert.Equal("2024-03-05", Campo(otra, 6).ObtenerValor());
            Entrada<DateTimePicker>(otra, 6).Checked = false;
            Assert.Equal("", Campo(otra, 6).ObtenerValor());
        }

        [Fact]
        public void OpcionesGuardanSuTextoYElContratoLimpiaLaPromesa()
        {
            var f = Abrir(10);
            // Choosing "Contrato" shows 81 and hides 82. The text typed into the hidden 82 is then
            // stored as "".
            Elegir(f, 80, "Contrato");
            Assert.True(((C)Campo(f, 81)).Visible);
            Assert.False(((C)Campo(f, 82)).Visible);
            Entrada<TextBox>(f, 82).Text = "promesa antigua";
            Guardar(f);
            Assert.Equal("Contrato", Guardado(80));
            Assert.Equal("", Guardado(82));

            var g = Abrir(3);
            Entrada<CheckBox>(g, 33).Checked = true;
            Guardar(g);
            // A ticked check box is stored as "SI".
            Assert.Equal("SI", Guardado(33));
        }

        [Fact]
        public void PaisYComunaGuardanNombres()
        {
            var f = Abrir(1);
            Elegir(f, 7, LocalizacionBO.ObtenerPaises()[1].Descripcion);
            // The place field holds two combos: regions as RegionDTO items, then commune names.
            var combos = Todos((C)Campo(f, 5)).OfType<ComboBox>().ToList();
            combos[0].SelectedIndex = combos[0].Items.Cast<RegionDTO>().ToList().FindIndex(r => r.IdRegion == 15);
            combos[1].SelectedIndex = combos[1].Items.IndexOf("Arica");
            Guardar(f);
            Assert.Equal(LocalizacionBO.ObtenerPaises()[1].Descripcion, Guardado(7));
            // Only the commune name is stored, and reopening the form selects region 15 from it.
            Assert.Equal("Arica", Guardado(5));
            var region = Todos((C)Campo(Abrir(1), 5)).OfType<ComboBox>().First();
            Assert.Equal(15, ((RegionDTO)region.SelectedItem).IdRegion);
        }

        [Fact]
        public void CombosDeRegistrosYPersonasGuardanElId()
        {
            long obra = FormularioListaBO.AgregarNuevoRegistro(188);
            FormularioListaBO.AgregarValores(obra, new[] { "Casino", "C1", "10", "5", "Terminada", "" });
            long persona = PersonaBO.InsertarPersona(new PersonaDTO { nombre = "Ana", numero_identificacion = "1-9", tipo_identificacion = "RUT", tipo_persona = 2 });
            var f = Abrir(8);
            Elegir(f, 88, "Casino");
            Guardar(f);
            // The combo shows the record's first column and stores the record id.
            Assert.Equal(obra.ToString(), Guardado(88));
            Assert.Equal("Casino", FormularioListaBO.ObtenerValorCampoRelacionado(obra, 0));

            long sociedad = FormularioListaBO.AgregarNuevoRegistro(96);
            FormularioListaBO.AgregarValores(sociedad, new[] { "Casinos Andinos SA", "Chile", "5", "", "" });
            var razon = Entrada<ComboBox>(Abrir(6), 60);
            // Combo 60 lists the records of list 96 after a leading empty entry.
            Assert.Equal(new[] { "", "Casinos Andinos SA" }, razon.Items.Cast<object>().Select(razon.GetItemText));

            var g = Abrir(3);
            // Person combos show "number (type) | name" and store the person's id.
            Elegir(g, 31, "1-9 (RUT) | Ana");
            Elegir(g, 30, "1-9 (RUT) | Ana");
            Guardar(g);
            Assert.Equal(persona.ToString(), Guardado(31));
            Assert.Equal(persona.ToString(), Guardado(30));
        }

        [Fact]
        public void SumaOperacionYScriptMuestranSuCalculo()
        {
            var f = Abrir(9);
            Entrada<TextBox>(f, 90).Text = "100";
            Entrada<TextBox>(f, 91).Text = "50";
            // Computed fields update as soon as their inputs change, before any save. Results use
            // the es-CL comma and one decimal.
            Assert.Equal("150", Campo(f, 93).ObtenerValor());
            Assert.Equal("66,7", Campo(f, 94).ObtenerValor());
            var g = Abrir(13);
            Entrada<TextBox>(g, 130).Text = "4";
            Entrada<TextBox>(g, 131).Text = "1";
            Assert.Equal("25,0 %", Campo(g, 133).ObtenerValor());
        }

        [Fact]
        public void UnScriptOnChangeMuestraYBloqueaOtrosCampos()
        {
            var f = Abrir(1);
            // Field 325 is hidden until an onchange script on 324 reacts to "SI".
            Assert.False(((C)Campo(f, 325)).Visible);
            Elegir(f, 324, "SI");
            Assert.True(((C)Campo(f, 325)).Visible);

            var g = Abrir(12);
            Elegir(g, 125, DominioBO.ObtenerDominio(125)[1].value);
            var filtrados = Entrada<ComboBox>(g, 126).Items.Cast<string>().Where(t => t != "").ToList();
            // Choosing a value in 125 narrows 126 to the domain entries whose filtro equals that
            // value. The empty entry is left out of the comparison.
            Assert.Equal(DominioBO.ObtenerDominio(126).Where(d => d.filtro == DominioBO.ObtenerDominio(125)[1].value).Select(d => d.value), filtrados);
        }

        [Fact]
        public void CargarUnValorNoEsUnCambioDelUsuario()
        {
            var f = Abrir(1);
            int cambios = 0;
            Campo(f, 4).OnChange += (s, e) => cambios++;
            // SetValor neither raises OnChange nor marks the form modified, but typing does both,
            // once.
            Campo(f, 4).SetValor("desde código");
            Assert.Equal(0, cambios);
            Assert.False(f.estaModificado());
            Entrada<TextBox>(f, 4).Text = "escrito";
            Assert.Equal(1, cambios);
            Assert.True(f.estaModificado());
        }

        [Fact]
        public void UnNumeroRechazaLetras()
        {
            var f = Abrir(2);
            var caja = Entrada<TextBox>(f, 10);
            Func<C, char, bool> rechaza = (c, t) =>
            {
                var tecla = new KeyPressEventArgs(t);
                // Calls the protected OnKeyPress through reflection so the field's handlers run.
                // Handled set to true means the key was rejected.
                typeof(C).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { tecla });
                return tecla.Handled;
            };
            Assert.True(rechaza(caja, 'a'));
            // Setting Text directly bypasses the key filter, and the field reports "" for "12a".
            caja.Text = "12a";
            Assert.Equal("", Campo(f, 10).ObtenerValor());
            // In es-CL a dot groups thousands: a decimal takes one comma and no dot.
            var dec = Entrada<TextBox>(f, 13);
            Assert.True(rechaza(dec, '.'));
            Assert.False(rechaza(dec, ','));
            dec.Text = "2,5";
            // After "2,5", a second comma is rejected, while the first one was accepted on the
            // empty box.
            Assert.True(rechaza(dec, ','));
        }

        [Fact]
        public void CambiarElRegimenGuardaYRecargaElFormulario()
        {
            PermisoOperacionDatos.DAO.FormularioGrillaDAO.GuardarValor(324, null); // 1.1's regime not answered yet
            var f = Abrir(2);
            bool recargado = false;
            f.Reload += (s, e) => recargado = true;
            Entrada<TextBox>(f, 11).Text = "70";
            // Choosing a regime saves the form at once, including the unsaved 11, and raises
            // Reload without pressing Guardar.
            Elegir(f, 326, "Régimen General");
            Assert.True(recargado);
            Assert.Equal("Régimen General", Guardado(326));
            Assert.Equal("70", Guardado(11));
        }
    }
}
