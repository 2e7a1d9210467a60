using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using System.Linq;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// The records of another list field (column num_campo of field id_campo), and when id_campo2
    /// is not 0 those of a second one; the value is the record id ("0" = "No Aplica"), which the
    /// reports resolve with ObtenerValorCampoRelacionado.
    /// </summary>
    public class ComboRelacionado : CampoCombo
    {
        public ComboRelacionado(long id_campo, long num_campo, long id_campo2, long num_campo2) : base(true)
        {
            var lista = FormularioListaBO.ObtenerListaDeCamposRelacionados(id_campo, num_campo);
            if (id_campo2 != 0)
                lista.AddRange(FormularioListaBO.ObtenerListaDeCamposRelacionados(id_campo2, num_campo2, false));
            Cargar(lista);
        }
    }

    /// <summary>All persons, shown by identificador; the value is the person id.</summary>
    public class ComboboxPersonas : CampoCombo
    {
        public ComboboxPersonas() : this(0, long.MaxValue) { }

        protected ComboboxPersonas(long tipoDesde, long tipoHasta) : base(true)
        {
            Cargar(new[] { new ComboItem { Text = "" } }.Concat(PersonaBO.ObtenerPersonas()
                .Where(p => p.tipo_persona >= tipoDesde && p.tipo_persona <= tipoHasta)
                .Select(p => new ComboItem { Value = p.id, Text = p.identificador ?? p.nombre })));
        }
    }

    /// <summary>The natural persons (types 1 to 7).</summary>
    public class ComboboxPersonasNaturales : ComboboxPersonas
    {
        public ComboboxPersonasNaturales() : base(1, 7) { }
    }

    /// <summary>The works of lists 188, 189 and 192; like ComboboxRazonSocial it stores the name shown.</summary>
    public class ComboboxObras : CampoCombo
    {
        public ComboboxObras() { Cargar(Textos("").Concat(FormularioListaBO.ObtenerListaDeCamposObras())); }
    }
}
