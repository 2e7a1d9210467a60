using PermisoOperacionNegocio.DTO;
using System.Drawing;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// Field "malla": the applicant's shareholders (level 0, relation 1) and, for the selected
    /// company shareholder, its own shareholders, managers, directors and attorneys one level down
    /// (relations 1 to 4), with the shares the validations check.
    /// </summary>
    public class MallaSocietaria : ListaBase
    {
        /// <summary>
        /// Shareholders that get their own persons: 8 (legal person) is what the report expands, 2
        /// what the shareholder validations expand.
        /// </summary>
        public static readonly long[] TiposSociedad = { 2, 8 };
        private static readonly string[] Relaciones = { "Accionistas", "Gerentes", "Directores", "Apoderados" };

        public readonly GrillaPersonas Accionistas = new GrillaPersonas(0, 1, 0, 100) { Dock = DockStyle.Fill };
        private readonly TabControl pestañas = new TabControl { Dock = DockStyle.Fill };
        private readonly Label lbSociedad = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold) };
        private long idSociedad = -1;
        private bool bloqueado;

        public MallaSocietaria()
        {
            Height = 560;
            Accionistas.Dock = DockStyle.Top;
            Accionistas.Height = 240;
            contenido.Controls.Add(pestañas);
            contenido.Controls.Add(lbSociedad);
            contenido.Controls.Add(Accionistas);
            Accionistas.Cambio += (s, e) => { MostrarSociedad(); Cambiado(); };
            Accionistas.Seleccion += (s, e) => MostrarSociedad();
            MostrarSociedad();
        }

        protected override int Cantidad { get { return Accionistas.Personas.Count; } }

        public override void Bloqueado(bool b)
        {
            bloqueado = b;
            Accionistas.Bloquear(b);
            foreach (TabPage t in pestañas.TabPages) ((GrillaPersonas)t.Controls[0]).Bloquear(b);
        }

        public override void Cargar() { Accionistas.Refrescar(); MostrarSociedad(); }

        /// <summary>Shows the persons of the selected shareholder when it is a company.</summary>
        public void MostrarSociedad()
        {
            // Disposing the grid clears its selection after the tab pages are gone.
            if (Disposing) return;
            PersonaDTO p = Accionistas.Seleccionada;
            bool sociedad = p != null && System.Array.IndexOf(TiposSociedad, p.tipo_persona) >= 0;
            lbSociedad.Text = sociedad ? "Personas de " + p.nombre + " (" + p.porcentaje_absoluto + "% de la sociedad postulante)"
                                       : "Seleccione un accionista persona jurídica para ver sus accionistas, gerentes, directores y apoderados.";
            long nuevo = sociedad ? p.id : 0;
            if (nuevo == idSociedad && (!sociedad || Sociedad(0).Tag.Equals(p.porcentaje_absoluto))) return;
            idSociedad = nuevo;
            foreach (TabPage t in pestañas.TabPages) t.Controls[0].Dispose();
            pestañas.TabPages.Clear();
            if (!sociedad) return;
            for (int r = 0; r < 4; r++)
            {
                var g = new GrillaPersonas(1, r + 1, p.id, p.porcentaje_absoluto) { Dock = DockStyle.Fill, Tag = p.porcentaje_absoluto };
                g.Bloquear(bloqueado);
                g.Cambio += (s, e) => Cambiado();
                var t = new TabPage(Relaciones[r]);
                t.Controls.Add(g);
                pestañas.TabPages.Add(t);
            }
        }

        /// <summary>The grid of relation r+1 of the company shown.</summary>
        public GrillaPersonas Sociedad(int r)
        {
            return (GrillaPersonas)pestañas.TabPages[r].Controls[0];
        }
    }
}
