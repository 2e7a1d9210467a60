/*
 * Drives the list, person-list, shareholder-checklist and shareholding-mesh controls the way a
 * user would, then checks through the business objects what each control stored. Every test
 * inherits Postulacion, whose constructor points Utils.RootDataFolder at the per-test folder, and
 * whose Dispose closes every form left open. Each control is obtained with Utils.ObtenerCampo,
 * cleared with SetValor(null) and then driven with calls such as Guardar, Agregar or Marcar. Where
 * a control opens a dialog, a 50 ms Timer is started first. Its Tick handler finds the dialog
 * among Application.OpenForms, fills it in and closes it, so the call that opened the dialog can
 * return.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PermisoOperacion.Control;
using PermisoOperacion.Formularios2.Accionistas.subformularios;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using Xunit;

namespace PermisoOperacion.Tests
{
    public class ListasTests : Postulacion
    {
        /// <summary>
        /// LISTA and LISTA_REC_ENCABEZADO are the list field and its nested-list header, and
        /// CHECKLIST is the checklist field. FORMULARIO_LISTA is the form whose required-field
        /// messages must name LISTA once the list is empty.
        /// </summary>
        const long LISTA = 96, LISTA_REC_ENCABEZADO = 13, FORMULARIO_LISTA = 6, CHECKLIST = 45;

        /// <summary>
        /// Stores a person of the given tipo_persona through EditorPersona.Guardar and returns the
        /// id the editor reports afterwards. The identification number is derived from the name:
        /// "Ana" gives "Ana-1". PrincipalTests also uses this helper.
        /// </summary>
        internal static long NuevaPersona(long tipo, string nombre)
        {
            var editor = new EditorPersona(new PersonaDTO { tipo_persona = tipo, nombre = nombre, numero_identificacion = nombre + "-1", tipo_identificacion = "RUT" });
            editor.Guardar();
            return editor.IdPersona;
        }

        /// <summary>
        /// Puts the control on a new Form and shows it, so the control is laid out on screen. That
        /// form is left open and is disposed by Postulacion.Dispose.
        /// </summary>
        static T Mostrar<T>(T c) where T : UserControl
        {
            var f = new Form();
            f.Controls.Add(c);
            f.Show();
            return c;
        }

        [Fact]
        public void ListaAgregaEditaAnidaYEliminaRegistros()
        {
            var lista = (Lista)Utils.ObtenerCampo("lista");
            lista.SetId(LISTA);
            lista.SetValor(null);
            // Guardar gets one value per header column. Guardar(null, row) adds a record and
            // Guardar(existing, row) overwrites it, so after these two calls there is a single
            // record holding "B".
            int columnas = FormularioListaBO.ObtenerEncabezados(LISTA).Count;
            lista.Guardar(null, Enumerable.Repeat("A", columnas).ToArray());
            lista.Guardar(lista.Registros[0], Enumerable.Repeat("B", columnas).ToArray());
            var registro = FormularioListaBO.ObtenerRegistros(LISTA).Single();
            Assert.Equal("B", registro.ObtenerValorColumna(0).valor);
            // ObtenerValor reports the record count as text ("1" here, "" once the list is empty),
            // and IdRegistro points at the record just saved.
            Assert.Equal("1", lista.ObtenerValor());
            Assert.Equal(registro.id, lista.IdRegistro);

            // A nested list with header 13 attaches its records to the parent named by IdRegistro.
            // Its row length comes from the recursive headers, not from the list's own headers.
            var anidada = new Lista(true, LISTA_REC_ENCABEZADO) { IdRegistro = registro.id };
            anidada.Guardar(null, Enumerable.Repeat("5", FormularioListaBO.ObtenerEncabezadosRecursivos(LISTA_REC_ENCABEZADO).Count).ToArray());
            Assert.Single(FormularioListaBO.ObtenerRegistrosRecursivos(LISTA_REC_ENCABEZADO, registro.id));

            lista.Guardar(null, Enumerable.Repeat("C", columnas).ToArray());
            // otra hangs its nested record under whatever record lista.IdRegistro names after "C"
            // is saved. The Assert.Single after the first Eliminar shows that this nested record
            // survives the deletion of Registros[0].
            var otra = new Lista(true, LISTA_REC_ENCABEZADO) { IdRegistro = lista.IdRegistro };
            otra.Guardar(null, Enumerable.Repeat("6", FormularioListaBO.ObtenerEncabezadosRecursivos(LISTA_REC_ENCABEZADO).Count).ToArray());
            lista.Eliminar(lista.Registros[0]);
            Assert.Single(FormularioListaBO.ObtenerRegistrosRecursivos(LISTA_REC_ENCABEZADO, otra.IdRegistro));
            lista.Eliminar(lista.Registros[0]);
            // When both records are gone the list reports "". The form's required-field messages
            // then include the list field's nombre_tipo, so an empty list counts as a missing
            // required field.
            Assert.Empty(FormularioListaBO.ObtenerRegistros(LISTA));
            Assert.Equal("", lista.ObtenerValor());
            Assert.Contains(ValidacionesBO.ObtenerValidacionesDeCamposRequeridos(FORMULARIO_LISTA), m => m.Contains(FormularioGrillaBO.ObtenerCampo(LISTA).nombre_tipo));
        }

        [Fact]
        public void CerrarLosRegistrosAnidadosAbiertosConElBotonDeLaGrilla()
        {
            // The control must be on screen, because the click is aimed with the cell's display
            // rectangle.
            var lista = Mostrar((Lista)Utils.ObtenerCampo("lista"));
            lista.SetId(LISTA);
            lista.SetValor(null);
            // One saved record gives row 0, whose button cell opens the nested dialog.
            lista.Guardar(null, Enumerable.Repeat("A", FormularioListaBO.ObtenerEncabezados(LISTA).Count).ToArray());
            var grilla = CamposTests.Todos(lista).OfType<DataGridView>().Single();
            using (var timer = new Timer { Interval = 50 })
            {
                // Every tick takes each open modal form, saves one nested record in its Lista and
                // presses "Cerrar". Each loop pass below therefore adds exactly one nested record.
                timer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        f.Controls.OfType<Lista>().Single().Guardar(null, new[] { "Casino", "Mendoza", "400", "30" });
                        f.Controls.OfType<Button>().Single(b => b.Text == "Cerrar").PerformClick();
                    }
                };
                timer.Start();
                for (int n = 1; n <= 2; n++)
                {
                    // The user's click: the button cell is pressed when the nested dialog opens and closes.
                    int columna = grilla.Columns.Cast<DataGridViewColumn>().Single(c => c is DataGridViewButtonColumn).Index;
                    var celda = grilla.GetCellDisplayRectangle(columna, 0, false);
                    var clic = new MouseEventArgs(MouseButtons.Left, 1, celda.X + 5, celda.Y + 5, 0);
                    // The protected mouse handlers are invoked by reflection in down, click, up
                    // order, at a point 5 pixels inside the button cell.
                    foreach (var m in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                        typeof(DataGridView).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grilla, new object[] { clic });
                    // The button text counts the nested records: "Registros (1)" after the first
                    // pass and "Registros (2)" after the second. This shows the cell is refreshed
                    // once the dialog closes.
                    Assert.Equal("Registros (" + n + ")", grilla.Rows[0].Cells[columna].Value);
                }
            }
        }

        [Fact]
        public void PersonaNuevaEnUnNivelYMarcadaEnLaListaDeAccionistas()
        {
            long id = NuevaPersona(1, "Ana");
            // The control is obtained with the arguments 0 and 2. Adding through its grid stores
            // the person under that same pair, which ObtenerPersonasPorNivel(0, 2, 0) reads back.
            var personas = (ListaPersonas)Utils.ObtenerCampo("lista_personas", 0, 2);
            personas.SetValor(null);
            personas.Grilla.Agregar(id, 0);
            Assert.Equal(id, PersonaBO.ObtenerPersonasPorNivel(0, 2, 0).Single().id);
            Assert.Equal("1", personas.ObtenerValor());

            var checklist = Mostrar((ListaAccionistas)Utils.ObtenerCampo("lista_accionistas"));
            checklist.SetId(CHECKLIST);
            // Marking happens while the filter "tipo_persona == 1" is applied. Clearing the filter
            // afterwards must keep the mark, which is already stored in the data
            // (ObtenerCheckIdCampo) and has flagged the control as modified.
            checklist.Filtro = "tipo_persona == 1";
            checklist.Marcar(id, true);
            checklist.Filtro = "";
            Assert.True(PersonaBO.ObtenerCheckIdCampo(CHECKLIST, id));
            Assert.Equal("1", checklist.ObtenerValor());
            Assert.True(checklist.getModificado());
        }

        [Fact]
        public void UnaPersonaExistenteConUnPorcentajeConComaGuardaSuParteEnLaPostulante()
        {
            long sociedad = NuevaPersona(8, "Sociedad"), ana = NuevaPersona(4, "Ana");
            var malla = Mostrar((MallaSocietaria)Utils.ObtenerCampo("malla"));
            malla.SetValor(null);
            // The company holds 55% at level 0. Sociedad(0) is the grid whose persons are stored
            // under that company at level 1, as ObtenerPersonasPorNivel(1, 1, sociedad) shows
            // below.
            malla.Accionistas.Agregar(sociedad, 55);
            string mostrado = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // In the PersonaExistente dialog the tick types "2,5", selects Ana's row by
                    // its id cell, keeps the text of the label ending in "%" and presses
                    // "Agregar".
                    foreach (var f in Application.OpenForms.OfType<PersonaExistente>().ToList())
                    {
                        var controles = CamposTests.Todos(f).ToList();
                        controles.OfType<TextBox>().Single().Text = "2,5";
                        controles.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(r => (long)r.Cells["id"].Value == ana).Selected = true;
                        mostrado = controles.OfType<Label>().Single(l => l.Text.EndsWith("%")).Text;
                        controles.OfType<Button>().Single(b => b.Text == "Agregar").PerformClick();
                    }
                };
                timer.Start();
                // AgregarExistente is non-public and opens that dialog, so it is invoked by
                // reflection on the company's grid.
                typeof(GrillaPersonas).GetMethod("AgregarExistente", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(malla.Sociedad(0), null);
            }
            // The label shows the absolute share with a decimal comma: 2.5% of the company's 55%
            // is 1.375%. Both the relative 2.5 and the absolute 1.375 are stored.
            Assert.Equal("1,375%", mostrado);
            var enSociedad = PersonaBO.ObtenerPersonasPorNivel(1, 1, sociedad).Single();
            Assert.Equal(new[] { 2.5m, 1.375m }, new[] { enSociedad.porcentaje, enSociedad.porcentaje_absoluto });
        }

        [Fact]
        public void UnaPersonaExistenteCuyoPorcentajeSeBorroNoSeAgregaALaPostulante()
        {
            long ana = NuevaPersona(4, "Ana");
            var malla = Mostrar((MallaSocietaria)Utils.ObtenerCampo("malla"));
            malla.SetValor(null);
            string aviso = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Forms whose type name contains "MessageBox" are closed and recorded. While
                    // any of them is open, the PersonaExistente dialog is left alone.
                    var avisos = Application.OpenForms.Cast<Form>().Where(v => v.GetType().Name.Contains("MessageBox")).ToList();
                    foreach (var m in avisos) { aviso = "mostrado"; m.Close(); }
                    foreach (var f in Application.OpenForms.OfType<PersonaExistente>().Where(f => avisos.Count == 0).ToList())
                    {
                        var controles = CamposTests.Todos(f).ToList();
                        // Once the warning has been seen, the next tick cancels the dialog instead
                        // of trying again.
                        if (aviso != null) { controles.OfType<Button>().Single(b => b.Text == "Cancelar").PerformClick(); continue; }
                        // The percentage is typed and then erased, so the box ends empty after
                        // being edited.
                        controles.OfType<TextBox>().Single().Text = "30";
                        controles.OfType<TextBox>().Single().Text = "";
                        controles.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(r => (long)r.Cells["id"].Value == ana).Selected = true;
                        // The press is queued with BeginInvoke so that the warning it raises opens
                        // on a later message, outside this tick, where the next tick can close it.
                        f.BeginInvoke((System.Action)controles.OfType<Button>().Single(b => b.Text == "Agregar").PerformClick);
                    }
                };
                timer.Start();
                typeof(GrillaPersonas).GetMethod("AgregarExistente", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(malla.Accionistas, null);
            }
            // The warning must have appeared, and nothing may have been stored at level 0 under
            // key 1.
            Assert.Equal("mostrado", aviso);
            Assert.Empty(PersonaBO.ObtenerPersonasPorNivel(0, 1, 0));
        }

        [Fact]
        public void MallaGuardaElPorcentajeQueEsperanLasValidaciones()
        {
            // The shareholder validations expand shareholders of type 2.
            long sociedad = NuevaPersona(2, "Sociedad"), socio = NuevaPersona(4, "Socio");
            var malla = Mostrar((MallaSocietaria)Utils.ObtenerCampo("malla"));
            malla.SetValor(null);
            malla.Accionistas.Agregar(sociedad, 40);
            malla.Sociedad(0).Agregar(socio, 50);
            // An absolute share is the parent's share times the person's own: 40% × 50% = 20.
            // CambiarPorcentaje to 60 recomputes it to 60% × 50% = 30.
            Assert.Equal(20, PersonaBO.ObtenerPersonasPorNivel(1, 1, sociedad).Single().porcentaje_absoluto);
            Assert.Equal(40, PersonaBO.ObtenerPersona(sociedad).porcentaje_absoluto);
            malla.Accionistas.CambiarPorcentaje(sociedad, 60);
            Assert.Equal(30, PersonaBO.ObtenerPersonasPorNivel(1, 1, sociedad).Single().porcentaje_absoluto);
            // With the shares stored, form 4's observations mention nothing about "2.2.1".
            // Removing the company's only shareholder makes them report that it has none.
            Assert.DoesNotContain(ValidacionesBO.ObtenerObservacionesValidaciones(4), m => m.Contains("2.2.1"));

            malla.Sociedad(0).Quitar(malla.Sociedad(0).Personas.Single());
            Assert.Contains(ValidacionesBO.ObtenerObservacionesValidaciones(4), m => m.Contains("no tiene accionistas informados"));
        }
    }
}
