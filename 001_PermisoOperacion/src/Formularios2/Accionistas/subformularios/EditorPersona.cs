/*
 * Defines a row type for a person picker grid and a modal form that creates or edits a person. The
 * form lays out one label and one input per row, fills the inputs from the given person, and on
 * Aceptar checks the three required inputs. It then copies every input back into the same
 * PersonaDTO and stores it through PersonaBO, inserting only when the id is 0 and keeping the new
 * id so that IdPersona reads it after OK.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;

namespace PermisoOperacion.Formularios2.Accionistas.subformularios
{
    /// <summary>
    /// Row of the PersonaExistente grid, which binds id, nombre and numero_identificacion by name.
    /// </summary>
    public class FilaPersona<T1, T2, T3>
    {
        public T1 id { get; }
        public T2 nombre { get; }
        public T3 numero_identificacion { get; }

        public FilaPersona(T1 id, T2 nombre, T3 numero_identificacion)
        {
            this.id = id;
            this.nombre = nombre;
            this.numero_identificacion = numero_identificacion;
        }
    }

    /// <summary>
    /// Creates a person (InsertarPersona) or edits one (ActualizarPersona). With pedirPorcentaje it
    /// also asks the share in the company, which the caller stores on the person's level.
    /// </summary>
    public class EditorPersona : Form
    {
        /// <summary>
        /// This is the DTO being edited. When none is given it is a new empty one, and its id of 0
        /// makes Guardar insert it.
        /// </summary>
        private readonly PersonaDTO persona;
        private readonly TableLayoutPanel tabla = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(10) };
        /// <summary>
        /// Only listed types can be picked, so Guardar reads the selected item as a ComboItem and
        /// stores its Value.
        /// </summary>
        private readonly ComboBox cbTipo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Text", Width = 420 };
        /// <summary>
        /// This combo is editable: the three choices are suggestions, and any typed text is kept as
        /// the identification type.
        /// </summary>
        private readonly ComboBox cbTipoId = new ComboBox { Width = 200 };
        private readonly TextBox tbNombre = Caja(), tbNumero = Caja(), tbDomicilio = Caja(), tbFecha = Caja(), tbEstadoCivil = Caja(), tbProfesion = Caja(), tbCargo = Caja(), tbPorcentaje = Caja();
        /// <summary>
        /// Each country combo gets its own items from LocalizacionBO. Its style still allows free
        /// typing, and Guardar stores the text as shown.
        /// </summary>
        private readonly ComboBox cbNacionalidad = Paises(), cbResidencia = Paises();
        private readonly CheckBox chControlador = new CheckBox { AutoSize = true };

        /// <summary>Id of the person stored.</summary>
        public long IdPersona { get { return persona.id; } }

        /// <summary>Share typed, 0 when not asked or empty.</summary>
        public decimal Porcentaje { get { return Utils.StringToDecimal(tbPorcentaje.Text); } }

        public EditorPersona(PersonaDTO p = null, bool pedirPorcentaje = false, decimal porcentaje = 0)
        {
            persona = p ?? new PersonaDTO();
            Text = p == null ? "Nueva persona" : "Editar persona";
            Size = new Size(680, 520);
            StartPosition = FormStartPosition.CenterParent;
            var tipos = Utils.ObtenerTiposDePersonas();
            cbTipo.Items.AddRange(tipos.ToArray());
            cbTipoId.Items.AddRange(new object[] { "RUT", "Pasaporte", "Otro" });
            Fila("Tipo de persona *", cbTipo);
            Fila("Nombre o razón social *", tbNombre);
            Fila("Tipo identificación", cbTipoId);
            Fila("Número identificación *", tbNumero);
            Fila("Cargo (gerente / apoderado)", tbCargo);
            Fila("Domicilio", tbDomicilio);
            Fila("Nacionalidad", cbNacionalidad);
            Fila("Residencia", cbResidencia);
            Fila("Fecha de nacimiento (aaaa-mm-dd)", tbFecha);
            Fila("Estado civil", tbEstadoCivil);
            Fila("Profesión", tbProfesion);
            Fila("Es controlador", chControlador);
            // The share row is added only when asked for. A non-zero porcentaje is still written
            // to the hidden box, so Porcentaje returns it either way.
            if (pedirPorcentaje) Fila("Porcentaje de participación", tbPorcentaje);
            // As in PersonaExistente: digits and one comma, the decimal mark the share is read with.
            tbPorcentaje.KeyPress += (s, e) => e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != ',' || tbPorcentaje.Text.Contains(","));
            tabla.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tabla.RowCount++;
            var btAceptar = new Button { Text = "Aceptar", AutoSize = true };
            var btCancelar = new Button { Text = "Cancelar", AutoSize = true, DialogResult = DialogResult.Cancel };
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            botones.Controls.AddRange(new System.Windows.Forms.Control[] { btAceptar, btCancelar });
            // The table, docked Fill, is added before the bottom-docked buttons. WinForms docks
            // the last-added control first, so the buttons take the bottom edge and the table
            // fills the rest.
            Controls.Add(tabla);
            Controls.Add(botones);
            CancelButton = btCancelar;
            // Aceptar has no DialogResult, so the form stays open when validation fails and
            // Aceptar sets the result itself.
            btAceptar.Click += (s, e) => Aceptar();

            if (p != null)
            {
                // This selects the listed item whose Value matches. An unknown type leaves no
                // selection, and Aceptar then refuses to save.
                cbTipo.SelectedItem = tipos.FirstOrDefault(t => t.Value == p.tipo_persona);
                tbNombre.Text = p.nombre;
                cbTipoId.Text = p.tipo_identificacion;
                tbNumero.Text = p.numero_identificacion;
                tbCargo.Text = p.gerente_apoderado;
                tbDomicilio.Text = p.domicilio;
                cbNacionalidad.Text = p.pais_nacionalidad;
                cbResidencia.Text = p.pais_residencia;
                tbFecha.Text = p.fecha_nacimiento;
                tbEstadoCivil.Text = p.estado_civil;
                tbProfesion.Text = p.profesion;
                chControlador.Checked = p.es_controlador == 1;
            }
            // A share of zero shows as an empty box. Other values are written with the current
            // culture's decimal mark.
            tbPorcentaje.Text = porcentaje == 0 ? "" : porcentaje.ToString();
        }

        private static TextBox Caja() { return new TextBox { Width = 420 }; }

        private static ComboBox Paises()
        {
            var cb = new ComboBox { Width = 300 };
            cb.Items.AddRange(LocalizacionBO.ObtenerPaises().Select(x => (object)x.Descripcion).ToArray());
            return cb;
        }

        /// <summary>
        /// Each call appends one auto-sized row with the label in column 0 and the control in
        /// column 1. The post-increment places both in the same row before RowCount grows.
        /// </summary>
        private void Fila(string texto, System.Windows.Forms.Control c)
        {
            tabla.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tabla.Controls.Add(new Label { Text = texto, AutoSize = true, Anchor = AnchorStyles.Left }, 0, tabla.RowCount);
            tabla.Controls.Add(c, 1, tabla.RowCount++);
        }

        private void Aceptar()
        {
            if (cbTipo.SelectedItem == null || string.IsNullOrWhiteSpace(tbNombre.Text) || string.IsNullOrWhiteSpace(tbNumero.Text))
            {
                MessageBox.Show("Debe ingresar el tipo de persona, el nombre y el número de identificación.");
                return;
            }
            // The result is set only after Guardar returns, so the caller sees OK only once the
            // person is stored.
            Guardar();
            DialogResult = DialogResult.OK;
        }

        /// <summary>Copies the inputs into the person and inserts or updates it.</summary>
        public void Guardar()
        {
            // A type must be selected, as Aceptar checks; its Value is what gets stored.
            persona.tipo_persona = ((ComboItem)cbTipo.SelectedItem).Value;
            persona.nombre = tbNombre.Text.Trim();
            persona.tipo_identificacion = cbTipoId.Text;
            persona.numero_identificacion = tbNumero.Text.Trim();
            persona.gerente_apoderado = tbCargo.Text;
            persona.domicilio = tbDomicilio.Text;
            persona.pais_nacionalidad = cbNacionalidad.Text;
            persona.pais_residencia = cbResidencia.Text;
            persona.fecha_nacimiento = tbFecha.Text;
            persona.estado_civil = tbEstadoCivil.Text;
            persona.profesion = tbProfesion.Text;
            persona.es_controlador = chControlador.Checked ? 1 : 0;
            // An id of 0 means the person is not stored yet. The returned id is kept, so a second
            // Guardar on this form updates instead of inserting again.
            if (persona.id == 0)
                persona.id = PersonaBO.InsertarPersona(persona);
            else
                PersonaBO.ActualizarPersona(persona);
        }
    }
}
