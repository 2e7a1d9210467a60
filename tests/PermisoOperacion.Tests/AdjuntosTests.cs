/*
 * Tests the attachment path of Formulario_Adjuntar2 for catalogue entry 4. Adjuntar fills an
 * Adjuntar_Archivo dialog by hand and calls CopiarYRegistrar directly, so no window opens. The
 * asserts expect Utils.RootDataFolder to be the test's Carpeta. The tests check that a second file
 * of the same name is renamed with a (1) suffix even while the source is held open, that each
 * record stores size and MD5, and that a stored file deleted from disk yields exactly one
 * validation message.
 */
using System.IO;
using System.Linq;
using PermisoOperacion.Formularios2;
using PermisoOperacionNegocio.BussinessObjects;
using Xunit;

namespace PermisoOperacion.Tests
{
    public class AdjuntosTests : Postulacion
    {
        /// <summary>
        /// Attaches a file to catalogue entry 4 as Formulario_Adjuntar2 does once the dialog
        /// returns OK: the dialog's choice handed to the task body.
        /// </summary>
        private string Adjuntar(string origen)
        {
            var dialogo = new Adjuntar_Archivo(4) { filename = origen, descripcion = "acta" };
            string carpeta = Utils.RootDataFolder + "archivos/4/";
            Directory.CreateDirectory(carpeta);
            return Formulario_Adjuntar2.CopiarYRegistrar(dialogo, carpeta, 4);
        }

        private string Origen()
        {
            Directory.CreateDirectory(Carpeta + "origen");
            // "contenido" is 9 bytes, which is why every record is expected to have tamaño 9.
            File.WriteAllText(Carpeta + "origen/informe.pdf", "contenido");
            return Carpeta + "origen/informe.pdf";
        }

        [Fact]
        public void AdjuntarCopiaRenombraYRegistra()
        {
            string origen = Origen();
            string primero = Adjuntar(origen);
            string segundo;
            // FileShare.Read lets the copy read the source while this handle still holds it.
            using (File.Open(origen, FileMode.Open, FileAccess.Read, FileShare.Read)) // still open in the program that shows it
                segundo = Adjuntar(origen);

            Assert.Equal(Carpeta + "archivos/4/informe.pdf", primero);
            Assert.Equal(Carpeta + "archivos/4/informe(1).pdf", segundo);
            var archivos = FormularioAdjuntarBO.ObtenerArchivosPorCatalogo(4);
            // Records are expected in the order they were registered.
            Assert.Equal(new[] { primero, segundo }, archivos.Select(a => a.nombre_archivo));
            Assert.All(archivos, a => Assert.Equal(9, a.tamaño));
            Assert.All(archivos, a => Assert.Equal(Utils.getMd5Hash(origen), a.md5));
        }

        [Fact]
        public void ValidacionListaArchivoBorradoDelDisco()
        {
            Adjuntar(Origen());
            // Origen rewrites the same source, so the second attachment becomes informe(1).pdf.
            // Only that file is deleted, so only it is reported, with a trailing newline.
            string ruta = Adjuntar(Origen());
            File.Delete(ruta);

            string aviso = Assert.Single(ValidacionesBO.ObtenerValidacionesArchivos());
            Assert.StartsWith("No se encuentra el archivo: ", aviso);
            Assert.EndsWith("/4/informe(1).pdf\n", aviso);
        }
    }
}
