using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// The values of a domain (DominioBO.ObtenerDominio(id)); the value is the text chosen.
    /// Scripts narrow the list with filtrar (ScriptUtils.CampoFiltrar).
    /// </summary>
    public class Combobox : CampoCombo
    {
        private readonly List<DominioDTO> dominio;

        public Combobox(int id)
        {
            dominio = DominioBO.ObtenerDominio(id);
            filtrar("");
        }

        /// <summary>Keeps the entries whose filtro equals the given one; an empty filter keeps all.</summary>
        public void filtrar(string filtro)
        {
            Cargar(Textos("").Concat(dominio.Where(d => string.IsNullOrEmpty(filtro) || d.filtro == filtro).Select(d => new ComboItem { Text = d.value })));
        }
    }

    public class ComboBoxObrasComplementarias : Combobox
    {
        public ComboBoxObrasComplementarias(int id) : base(id) { }
    }

    /// <summary>The domain's values, or any other value the user types.</summary>
    public class ComboboxOtros : Combobox
    {
        public ComboboxOtros(int id) : base(id) { combo.DropDownStyle = ComboBoxStyle.DropDown; }
    }

    /// <summary>A country name from LocalizacionBO.ObtenerPaises.</summary>
    public class Pais : CampoCombo
    {
        public Pais() { Cargar(Textos("").Concat(Textos(LocalizacionBO.ObtenerPaises().Select(p => p.Descripcion).ToArray()))); }
    }

    /// <summary>A region, then one of its communes; the value is the commune's name.</summary>
    public class Comuna : CampoCombo
    {
        private readonly ComboBox region = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Descripcion" };

        public Comuna()
        {
            var panel = new TableLayoutPanel { ColumnCount = 2, RowCount = 1, Height = 28, Margin = new Padding(0) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tabla.Controls.Remove(combo);
            region.Dock = combo.Dock = DockStyle.Fill;
            panel.Controls.Add(region, 0, 0);
            panel.Controls.Add(combo, 1, 0);
            Poner(panel);
            region.Items.AddRange(LocalizacionBO.ObtenerRegiones().ToArray());
            region.SelectedIndexChanged += (s, e) =>
            {
                var r = region.SelectedItem as RegionDTO;
                Cargar(Textos("").Concat(r == null ? new ComboItem[0] : Textos(LocalizacionBO.ObtenerComunas(r.IdRegion).Select(c => c.Descripcion).ToArray())));
                Cambio();
            };
        }

        protected override void Escribir(string v)
        {
            long id = string.IsNullOrEmpty(v) ? 0 : LocalizacionBO.ObtenerIdRegionPorNombreComuna(v);
            region.SelectedIndex = region.Items.Cast<RegionDTO>().ToList().FindIndex(r => r.IdRegion == id);
            base.Escribir(v);
        }
    }
}
