using PermisoOperacion.Formularios2.Accionistas.subformularios;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// Persons of one level and relation under one parent (0 = the applicant), as the report
    /// reads them: add an existing person, add a new one, edit one (and its share), remove one.
    /// Relation 1 (shareholders) carries the share in the company and in the applicant.
    /// </summary>
    public class GrillaPersonas : UserControl
    {
        /// <summary>Raised after any grid changed persons, so other person lists reload.</summary>
        public static event EventHandler PersonasCambiadas;

        public readonly long nivel, tipo_relacion, id_padre;
        private readonly decimal porcentajePadre;
        private readonly DataGridView grilla;
        private readonly Button[] botones;
        public List<PersonaDTO> Personas { get; private set; } = new List<PersonaDTO>();
        public event EventHandler Cambio;
        public event EventHandler Seleccion;

        public GrillaPersonas(long nivel, long tipo_relacion, long id_padre, decimal porcentajePadre)
        {
            this.nivel = nivel;
            this.tipo_relacion = tipo_relacion;
            this.id_padre = id_padre;
            this.porcentajePadre = porcentajePadre;
            grilla = ListaBase.NuevaGrilla();
            foreach (var c in tipo_relacion == 1 ? new[] { "Identificación", "Nombre", "Tipo de persona", "% en la sociedad", "% en la sociedad postulante" } : new[] { "Identificación", "Nombre", "Tipo de persona" })
                grilla.Columns.Add(c, c);
            botones = new[] { new Button { Text = "Agregar existente" }, new Button { Text = "Agregar nueva" }, new Button { Text = "Editar" }, new Button { Text = "Quitar" } };
            botones[0].Click += (s, e) => AgregarExistente();
            botones[1].Click += (s, e) => Editar(null);
            botones[2].Click += (s, e) => { if (Seleccionada != null) Editar(Seleccionada); };
            botones[3].Click += (s, e) =>
            {
                if (Seleccionada != null && MessageBox.Show("¿Desea quitar a " + Seleccionada.nombre + "?", "Quitar", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    Quitar(Seleccionada);
            };
            grilla.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Editar(Seleccionada); };
            grilla.SelectionChanged += (s, e) => Seleccion?.Invoke(this, EventArgs.Empty);
            Controls.Add(grilla);
            Controls.Add(ListaBase.Botonera(botones));
            PersonasCambiadas += OtraGrillaCambio;
            Refrescar();
        }

        public PersonaDTO Seleccionada
        {
            get { return grilla.CurrentRow == null ? null : Personas.ElementAtOrDefault(grilla.CurrentRow.Index); }
        }

        public void Bloquear(bool b)
        {
            foreach (var bt in botones) bt.Enabled = !b;
        }

        private void OtraGrillaCambio(object sender, EventArgs e)
        {
            if (sender != this) Refrescar();
        }

        protected override void Dispose(bool disposing)
        {
            PersonasCambiadas -= OtraGrillaCambio;
            base.Dispose(disposing);
        }

        public void Refrescar()
        {
            long? actual = Seleccionada?.id;
            Personas = PersonaBO.ObtenerPersonasPorNivel(nivel, tipo_relacion, id_padre);
            grilla.Rows.Clear();
            foreach (var p in Personas)
                grilla.Rows.Add(new object[] { p.identificador, p.nombre, Utils.ObtenerTipoPersona(p.tipo_persona), p.porcentaje + "%", p.porcentaje_absoluto + "%" }.Take(grilla.ColumnCount).ToArray());
            int i = Personas.FindIndex(p => p.id == actual);
            if (i >= 0) grilla.CurrentCell = grilla.Rows[i].Cells[0];
        }

        private void Cambiado()
        {
            Refrescar();
            Cambio?.Invoke(this, EventArgs.Empty);
            PersonasCambiadas?.Invoke(this, EventArgs.Empty);
        }

        private void AgregarExistente()
        {
            var tipos = tipo_relacion == 1 ? "1,2,3,4,5,6,7,8,9" : "1,2,3,4,5,6,7";
            using (var f = new PersonaExistente(nivel == 0, id_padre, tipo_relacion, porcentajePadre, tipos))
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
                if (Personas.Any(p => p.id == f.id_individuo))
                {
                    MessageBox.Show("La persona ya está en esta lista.");
                    return;
                }
                Agregar(f.id_individuo, Utils.StringToDecimal(f.porcentaje));
            }
        }

        /// <summary>
        /// Adds a person with its share in the company; its share in the applicant is the parent's
        /// share times that (the share itself at level 0), as the validations expect.
        /// </summary>
        public void Agregar(long id_persona, decimal porcentaje)
        {
            PersonaBO.AgregarPersonaANivel(id_persona, nivel, tipo_relacion, id_padre, porcentaje.ToString(), Sociedad(porcentaje).ToString());
            FichaAccionista(id_persona, porcentaje);
            Cambiado();
        }

        private decimal Sociedad(decimal porcentaje)
        {
            return nivel == 0 ? porcentaje : porcentajePadre * porcentaje / 100;
        }

        /// <summary>
        /// The report and the unidentified share read a direct shareholder's percentages from the
        /// person itself, so they follow its share in the applicant.
        /// </summary>
        private void FichaAccionista(long id_persona, decimal porcentaje)
        {
            if (nivel != 0 || tipo_relacion != 1) return;
            var p = PersonaBO.ObtenerPersona(id_persona);
            p.porcentaje = p.porcentaje_absoluto = porcentaje;
            PersonaBO.ActualizarPersona(p);
        }

        /// <summary>New person (p null) or edit of p; for shareholders also the share.</summary>
        private void Editar(PersonaDTO p)
        {
            using (var f = new EditorPersona(p == null ? null : PersonaBO.ObtenerPersona(p.id), tipo_relacion == 1, p == null ? 0 : p.porcentaje))
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
                if (p == null) Agregar(f.IdPersona, f.Porcentaje);
                else CambiarPorcentaje(p.id, f.Porcentaje);
            }
        }

        /// <summary>
        /// Stores a new share and recomputes the share in the applicant of the person's own
        /// shareholders one level down.
        /// </summary>
        public void CambiarPorcentaje(long id_persona, decimal porcentaje)
        {
            if (tipo_relacion == 1)
            {
                decimal sociedad = Sociedad(porcentaje);
                PersonaBO.ActualizarPersonaNivel(id_persona, nivel, 1, porcentaje.ToString(), sociedad.ToString());
                FichaAccionista(id_persona, porcentaje);
                foreach (var h in PersonaBO.ObtenerPersonasPorNivel(nivel + 1, 1, id_persona))
                    PersonaBO.ActualizarPersonaNivel(h.id, nivel + 1, 1, h.porcentaje.ToString(), (sociedad * h.porcentaje / 100).ToString());
            }
            Cambiado();
        }

        /// <summary>
        /// Removes the person from this list (and, for a company, its persons one level down) and
        /// deletes whoever is left on no level.
        /// </summary>
        public void Quitar(PersonaDTO p)
        {
            foreach (long r in new long[] { 1, 2, 3, 4 })
                foreach (var h in PersonaBO.ObtenerPersonasPorNivel(nivel + 1, r, p.id))
                {
                    PersonaBO.EliminarPersonaDeNivel(h.id, nivel + 1, r);
                    PersonaBO.LimpiarPersona(h.id);
                }
            PersonaBO.EliminarPersonaDeNivel(p.id, nivel, tipo_relacion);
            FichaAccionista(p.id, 0);
            PersonaBO.LimpiarPersona(p.id);
            Cambiado();
        }
    }

    /// <summary>
    /// Field "lista_personas": the persons of level nivel and relation tipo_relacion under the
    /// applicant.
    /// </summary>
    public class ListaPersonas : ListaBase
    {
        public readonly GrillaPersonas Grilla;

        public ListaPersonas(long nivel, long tipo_relacion)
        {
            Grilla = new GrillaPersonas(nivel, tipo_relacion, 0, 100) { Dock = DockStyle.Fill };
            Grilla.Cambio += (s, e) => Cambiado();
            contenido.Controls.Add(Grilla);
        }

        protected override int Cantidad { get { return Grilla.Personas.Count; } }

        public override void Bloqueado(bool b) { Grilla.Bloquear(b); }
        public override void Cargar() { Grilla.Refrescar(); }
    }
}
