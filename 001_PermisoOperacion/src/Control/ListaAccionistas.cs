using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// Field "lista_accionistas": the persons matching Filtro, each with a check box; the checked
    /// ones are stored for this field (persona_check) as soon as a box changes.
    /// </summary>
    public class ListaAccionistas : ListaBase
    {
        private string filtro = "";
        /// <summary>True while the rows are filled from the database (Mono raises CellValueChanged then).</summary>
        private bool llenando, bloqueado;
        private readonly DataGridView grilla = NuevaGrilla();
        private List<PersonaDTO> personas = new List<PersonaDTO>();

        /// <summary>A PersonaBO.ObtenerPersonasDinamico predicate; empty shows every person.</summary>
        public string Filtro
        {
            get { return filtro; }
            set { filtro = value ?? ""; Cargar(); }
        }

        public ListaAccionistas()
        {
            grilla.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Seleccionado", FillWeight = 30 });
            foreach (var c in new[] { "Identificación", "Nombre", "Tipo de persona" })
                grilla.Columns.Add(c, c);
            // The grid stays read-only: a click on the box toggles it from code, which raises
            // CellValueChanged alike on .NET and Mono.
            grilla.CellClick += (s, e) => { if (!bloqueado && e.RowIndex >= 0 && e.ColumnIndex == 0) Marcar(personas[e.RowIndex].id, !true.Equals(grilla.Rows[e.RowIndex].Cells[0].Value)); };
            grilla.CellValueChanged += (s, e) => { if (!llenando && e.RowIndex >= 0 && e.ColumnIndex == 0) { Guardar(); Cambiado(); } };
            contenido.Controls.Add(grilla);
            GrillaPersonas.PersonasCambiadas += PersonasCambiadas;
        }

        private void PersonasCambiadas(object sender, EventArgs e) { Cargar(); }

        protected override void Dispose(bool disposing)
        {
            GrillaPersonas.PersonasCambiadas -= PersonasCambiadas;
            base.Dispose(disposing);
        }

        protected override int Cantidad { get { return PersonaBO.ObtenerTodosLosChecks(ObtenerID()).Count; } }

        public override void Bloqueado(bool b) { bloqueado = b; }

        public override void Cargar()
        {
            personas = string.IsNullOrWhiteSpace(filtro) ? PersonaBO.ObtenerPersonas() : PersonaBO.ObtenerPersonasDinamico(filtro);
            llenando = true;
            grilla.Rows.Clear();
            foreach (var p in personas)
                grilla.Rows.Add(PersonaBO.ObtenerCheckIdCampo(ObtenerID(), p.id), p.identificador, p.nombre, Utils.ObtenerTipoPersona(p.tipo_persona));
            llenando = false;
        }

        /// <summary>Checks or unchecks a person and stores the checks.</summary>
        public void Marcar(long id_persona, bool marcado)
        {
            grilla.Rows[personas.FindIndex(p => p.id == id_persona)].Cells[0].Value = marcado;
        }

        private void Guardar()
        {
            PersonaBO.EliminarPersonaCheckIdCampo(ObtenerID());
            for (int i = 0; i < personas.Count; i++)
                if (true.Equals(grilla.Rows[i].Cells[0].Value))
                    PersonaBO.AgregarPersonaCheckIdCampo(ObtenerID(), personas[i].id);
        }
    }
}
