using System.Linq;
using PermisoOperacionNegocio.BussinessObjects;
using Xunit;

namespace PermisoOperacionNegocio.Tests
{
    public class PlantillaTests : Plantilla
    {
        [Fact]
        public void LaPlantillaTieneLosFormularios()
        {
            Assert.NotNull(FormularioGrillaBO.ObtenerTitulosFormulario());
        }
    }
}
