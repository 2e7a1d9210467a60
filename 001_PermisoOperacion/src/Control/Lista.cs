using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// Common part of the fields whose data lives in its own tables (lists and persons): the field
    /// heading of CampoControl over a content panel. The entries are stored as they are edited;
    /// SetValor (called after SetId) loads them instead of reading the stored value, and the value
    /// is the number of entries, or "" when there are none, so a required empty list reads as
    /// missing.
    /// </summary>
    public abstract class ListaBase : CampoControl
    {
        protected readonly Panel contenido = new Panel { Dock = DockStyle.Fill };

        protected ListaBase()
        {
            Size = new Size(1000, 250);
            tabla.RowStyles.Clear();
            tabla.RowCount = 2;
            tabla.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tabla.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tabla.Controls.Add(contenido, 0, 1);
            tabla.SetColumnSpan(contenido, 5);
        }

        /// <summary>Number of entries shown; the value reports it.</summary>
        protected abstract int Cantidad { get; }

        /// <summary>Reloads the entries from the database.</summary>
        public abstract void Cargar();

        protected override string Leer() { return Cantidad > 0 ? Cantidad.ToString() : ""; }
        protected override void Escribir(string v) { Cargar(); }

        /// <summary>Called after a change the user made: marks the field and raises OnChange.</summary>
        protected void Cambiado() { Cambio(); }

        internal static DataGridView NuevaGrilla()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, BackgroundColor = Color.White,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
        }

        internal static FlowLayoutPanel Botonera(params Button[] botones)
        {
            var p = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            foreach (var b in botones) b.AutoSize = true;
            p.Controls.AddRange(botones);
            return p;
        }
    }

    /// <summary>
    /// Records of a list field ("lista", "lista_dos"), or with recursiva the sub-records of record
    /// IdRegistro under the "lista_rec" header id_campo. One column per header; a record is added or
    /// edited in a form whose inputs are the field controls of the headers' types, and a "lista_rec"
    /// column opens the nested records of its record.
    /// </summary>
    public class Lista : ListaBase
    {
        private readonly bool recursiva;
        private readonly long id_encabezado;
        private List<ListaEncabezadoDTO> encabezados = new List<ListaEncabezadoDTO>();
        private List<RegistroDTO> registros = new List<RegistroDTO>();
        private readonly DataGridView grilla = NuevaGrilla();
        private readonly Button btAgregar = new Button { Text = "Agregar" }, btEditar = new Button { Text = "Editar" }, btEliminar = new Button { Text = "Eliminar" };
        private long idRegistro;

        /// <summary>
        /// The record being worked on: the selected (or last added or edited) record, or for a
        /// nested list the parent record. Scripts sum its sub-records.
        /// </summary>
        public long IdRegistro
        {
            get { return idRegistro; }
            set { idRegistro = value; if (recursiva) Cargar(); }
        }

        public Lista(bool recursiva, long id_campo = 0)
        {
            this.recursiva = recursiva;
            id_encabezado = id_campo;
            contenido.Controls.Add(grilla);
            contenido.Controls.Add(Botonera(btAgregar, btEditar, btEliminar));
            btAgregar.Click += (s, e) => Editar(null);
            btEditar.Click += (s, e) => { if (Seleccionado() != null) Editar(Seleccionado()); };
            btEliminar.Click += (s, e) => Eliminar();
            grilla.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Editar(Seleccionado()); };
            grilla.CellContentClick += Grilla_CellContentClick;
            grilla.SelectionChanged += (s, e) => { if (!recursiva && Seleccionado() != null) idRegistro = Seleccionado().id; };
            if (recursiva) encabezados = FormularioListaBO.ObtenerEncabezadosRecursivos(id_encabezado);
        }

        protected override int Cantidad { get { return registros.Count; } }

        public override void Bloqueado(bool b)
        {
            btAgregar.Enabled = btEditar.Enabled = btEliminar.Enabled = !b;
        }

        private RegistroDTO Seleccionado()
        {
            return grilla.CurrentRow == null ? null : registros.ElementAtOrDefault(grilla.CurrentRow.Index);
        }

        private static string Valor(RegistroDTO r, int i)
        {
            return r == null ? null : r.ObtenerValorColumna(i)?.valor;
        }

        /// <summary>Text shown for a cell: related records and persons by their name.</summary>
        private static string Texto(ListaEncabezadoDTO e, string v)
        {
            long n;
            if (!long.TryParse(v, out n) || n == 0)
                return e.tipo == "comborelacionado" ? "No Aplica" : v;
            try
            {
                if (e.tipo == "comborelacionado")
                    return FormularioListaBO.ObtenerValorCampoRelacionado(n, e.num_campo_relacionado ?? 0);
                if (e.tipo == "comboboxpersonas" || e.tipo == "ComboboxPersonasNaturales")
                    return PersonaBO.ObtenerPersona(n).identificador;
            }
            catch (Exception) { }
            return v;
        }

        public override void Cargar()
        {
            if (!recursiva) encabezados = FormularioListaBO.ObtenerEncabezados(ObtenerID());
            registros = recursiva ? FormularioListaBO.ObtenerRegistrosRecursivos(id_encabezado, idRegistro) : FormularioListaBO.ObtenerRegistros(ObtenerID());
            // A pressed button cell left current throws under Mono when its column is cleared.
            grilla.CurrentCell = null;
            grilla.Columns.Clear();
            foreach (var e in encabezados)
            {
                var c = e.tipo == "lista_rec" ? (DataGridViewColumn)new DataGridViewButtonColumn() : new DataGridViewTextBoxColumn();
                c.HeaderText = e.Nombre;
                grilla.Columns.Add(c);
            }
            foreach (var r in registros)
                grilla.Rows.Add(encabezados.Select((e, i) => e.tipo == "lista_rec"
                        ? "Registros (" + FormularioListaBO.ObtenerRegistrosRecursivos(e.id, r.id).Count + ")"
                        : Texto(e, Valor(r, i))).ToArray());
        }

        private void Grilla_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || encabezados[e.ColumnIndex].tipo != "lista_rec") return;
            var anidada = new Lista(true, encabezados[e.ColumnIndex].id) { Dock = DockStyle.Fill };
            anidada.IdRegistro = registros[e.RowIndex].id;
            anidada.SetNombre(encabezados[e.ColumnIndex].Nombre);
            anidada.Bloqueado(!btAgregar.Enabled);
            using (var f = new Form { Text = encabezados[e.ColumnIndex].Nombre, Size = new Size(1040, 420), StartPosition = FormStartPosition.CenterParent })
            {
                var cerrar = new Button { Text = "Cerrar", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
                f.Controls.Add(anidada);
                f.Controls.Add(cerrar);
                f.CancelButton = cerrar;
                f.ShowDialog(this);
            }
            if (anidada.getModificado())
            {
                idRegistro = registros[e.RowIndex].id;
                Cargar();
                Cambiado();
            }
        }

        /// <summary>
        /// Opens the record form for a new record (r null) or an existing one and stores it when
        /// accepted.
        /// </summary>
        private void Editar(RegistroDTO r)
        {
            var campos = new List<UserControl>();
            var form = new Form { Text = r == null ? "Agregar registro" : "Editar registro", Size = new Size(1060, 600), StartPosition = FormStartPosition.CenterParent };
            var panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            var btAceptar = new Button { Text = "Aceptar" };
            var btCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            form.Controls.Add(panel);
            var botones = Botonera(btCancelar, btAceptar);
            botones.FlowDirection = FlowDirection.RightToLeft;
            form.Controls.Add(botones);
            form.CancelButton = btCancelar;
            int y = 5;
            for (int i = 0; i < encabezados.Count; i++)
            {
                var e = encabezados[i];
                if (e.tipo == "lista_rec") { campos.Add(null); continue; }
                CampoBase c = Utils.ObtenerCampo(e.tipo, e.id_campo_relacionado ?? 0, e.num_campo_relacionado ?? 0, e.id_campo_relacionado_2 ?? 0, e.num_campo_relacionado_2 ?? 0);
                c.SetNombre(e.Nombre + (e.requerido ? Constants.REQUERIDO_SIMBOLO : ""));
                c.SetDescripcion(e.descripcion);
                c.SetId(e.id);
                c.SetDrawing(new Point(5, y));
                c.SetAyuda(e.ayuda);
                c.SetAltura(e.alto);
                c.SetAux(e.aux);
                c.SetValor(Valor(r, i));
                c.Bloqueado(e.bloqueado);
                c.setModificado(false);
                y += ((UserControl)c).Height;
                campos.Add((UserControl)c);
                panel.Controls.Add((UserControl)c);
            }
            var presentes = campos.Where(c => c != null).ToList();
            foreach (var c in presentes)
            {
                if (c is Suma su) su.SetCampos(presentes);
                if (c is Operacion o) o.SetCampos(presentes);
                if (c is Script sc) sc.SetCampos(presentes);
                var cb = (CampoBase)c;
                if (!string.IsNullOrWhiteSpace(cb.GetAux().OnChange))
                    cb.OnChange += (o2, ev) => ScriptUtils.getInstance.ExecuteChangeScript(presentes.Cast<CampoBase>().ToList(), cb);
            }
            btAceptar.Click += (s, ev) =>
            {
                var faltan = encabezados.Where((e, i) => e.requerido && campos[i] != null && string.IsNullOrWhiteSpace(((CampoBase)campos[i]).ObtenerValor())).Select(e => e.Nombre).ToList();
                if (faltan.Count > 0)
                {
                    MessageBox.Show("Debe ingresar: " + string.Join(", ", faltan));
                    return;
                }
                form.DialogResult = DialogResult.OK;
            };
            using (form)
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                    Guardar(r, campos.Select(c => c == null ? "" : ((CampoBase)c).ObtenerValor()).ToArray());
            }
        }

        /// <summary>Stores the values (one per header, in header order) as a new record or into r.</summary>
        public void Guardar(RegistroDTO r, string[] valores)
        {
            if (r == null)
            {
                long nuevo = recursiva ? FormularioListaBO.AgregarNuevoRegistroRecursivo(id_encabezado, idRegistro) : FormularioListaBO.AgregarNuevoRegistro(ObtenerID());
                // AgregarValores skips the last element of the array.
                FormularioListaBO.AgregarValores(nuevo, valores.Concat(new[] { "" }).ToArray());
                if (!recursiva) idRegistro = nuevo;
            }
            else
            {
                for (int i = 0; i < valores.Length; i++)
                {
                    if (r.ObtenerValorColumna(i) == null)
                        continue;
                    FormularioListaBO.ActualizarValor(r.id, i, valores[i]);
                }
                if (!recursiva) idRegistro = r.id;
            }
            Cargar();
            Cambiado();
        }

        private void Eliminar()
        {
            var r = Seleccionado();
            if (r == null || MessageBox.Show("¿Desea eliminar el registro seleccionado?", "Eliminar", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            Eliminar(r);
        }

        public void Eliminar(RegistroDTO r)
        {
            if (recursiva) FormularioListaBO.EliminarRegistroRecursivo(r.id);
            else FormularioListaBO.EliminarRegistro(r.id);
            Cargar();
            Cambiado();
        }

        /// <summary>The records shown, in display order.</summary>
        public List<RegistroDTO> Registros { get { return registros; } }
    }
}
