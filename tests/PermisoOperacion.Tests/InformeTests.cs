/*
 * Builds reports from data entered through the business objects and checks the HTML, the
 * organisation chart and the exported zip. Datos stores the application's name and commune, one
 * record of list 20 and one level-0 shareholder. The tests look for these values in the HTML
 * report, in the chart, which must escape names, and in the PDFs. The export test checks that
 * Datos.zip matches the MD5 it returns and that its database entry is encrypted but holds the
 * exact database bytes.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Ionic.Zip;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using Xunit;

namespace PermisoOperacion.Tests
{
    public class InformeTests : Postulacion
    {
        // The application's name, a record of list 20 and a level-0 shareholder, as the user enters them.
        void Datos()
        {
            // Fields are stored directly, with no form controls involved.
            FormularioGrillaBO.GuardarFormularioSimple(new[] { new CampoDTO { id = 2, valor = "Sociedad Prueba S.A." },
                new CampoDTO { id = 5, valor = "Arica" } }.ToList());
            long reg = FormularioListaBO.AgregarNuevoRegistro(20);
            int n = FormularioListaBO.ObtenerEncabezados(20).Count;
            // The values are the first one followed by one "1" per header of list 20.
            FormularioListaBO.AgregarValores(reg, new[] { "Empresa Lista Ltda." }.Concat(Enumerable.Repeat("1", n)).ToArray());
            long id = PersonaBO.InsertarPersona(new PersonaDTO { nombre = "Accionista Uno", numero_identificacion = "11111111-1",
                tipo_identificacion = "RUT", tipo_persona = 1, porcentaje = 60.5m, porcentaje_absoluto = 60.5m });
            // Percentages are passed as es-CL strings, and the chart shows "60,5" as "60,5%".
            PersonaBO.AgregarPersonaANivel(id, 0, 1, 0, "60,5", "60,5");
        }

        [Fact]
        public void InformeHtmlMuestraFormulariosListasYValidaciones()
        {
            Datos();
            Directory.CreateDirectory(Carpeta + "archivos/1");
            File.WriteAllText(Carpeta + "archivos/1/escritura.pdf", "%PDF");
            // The row for this attachment shows its stored md5 "m5" and "S" because the file
            // exists.
            FormularioAdjuntarBO.AgregarArchivo(new ArchivoDTO { nombre_archivo = Carpeta + "archivos/1/escritura.pdf", md5 = "m5", id_catalogo_archivos = 1 });
            ReporteUtils.GenerarHTML(Carpeta + "informe.html", ReporteUtils.GenerarReporte(), "");
            string html = File.ReadAllText(Carpeta + "informe.html");
            Assert.Contains(FormularioGrillaBO.ObtenerTitulosFormulario().First().titulo, html);
            Assert.Contains("Sociedad Prueba S.A.", html);
            Assert.Contains("<td>Empresa Lista Ltda.</td>", html);
            Assert.Contains("LISTA DE VALIDACIÓNES:", html);
            Assert.Contains("<td>m5</td><td>S</td>", html); // the attachment is found where it was stored
        }

        [Fact]
        public void UnaPersonaYaBorradaDejaSuCeldaVaciaEnLasListasDelInforme()
        {
            using (var m = new PermisoOperacionDatos.PermisoOperacionEntities())
            {
                // Column 1 of list 20 and of the vertical list 192 hold a person.
                foreach (var e in m.lista_encabezados.Where(e => (e.id_campo == 20 || e.id_campo == 192) && e.num_campo == 1)) e.tipo = "comboboxpersonas";
                m.SaveChanges();
            }
            long borrada = PersonaBO.InsertarPersona(new PersonaDTO { nombre = "Ana", numero_identificacion = "1-9", tipo_identificacion = "RUT", tipo_persona = 4 });
            // The person is cleared, so the id stored next resolves to nothing and the cell is
            // left empty.
            PersonaBO.LimpiarPersona(borrada);
            FormularioListaBO.AgregarValores(FormularioListaBO.AgregarNuevoRegistro(20), new[] { "Empresa Lista Ltda.", borrada.ToString(), "Chile", "Socia", "10", "" });
            FormularioListaBO.AgregarValores(FormularioListaBO.AgregarNuevoRegistro(192), new[] { "Museo", borrada.ToString(), "500", "0", "" });
            ReporteUtils.GenerarHTML(Carpeta + "informe.html", ReporteUtils.GenerarReporte(), "");
            string html = File.ReadAllText(Carpeta + "informe.html");
            Assert.Contains("<td>Empresa Lista Ltda.</td><td></td><td>Chile</td><td>Socia</td><td>10</td>", html);
            // The vertical list 192 prints each header with its value in a cell of class
            // lista_tipo_dos_td2.
            Assert.Contains("Inversión estimada (UF)</td><td class=\"lista_tipo_dos_td2\">500</td>", html);
        }

        [Fact]
        public void OrganigramaMuestraPostulanteYAccionista()
        {
            Datos();
            string html = ReporteOrganigrama.GenerarReporte();
            // The applicant box shows the name stored in field 2. A shareholder box shows number,
            // name and percent on separate lines.
            Assert.Contains("Sociedad Postulante<br>Sociedad Prueba S.A.", html);
            Assert.Contains("11111111-1<br>Accionista Uno<br>60,5%", html);
            // Written before the second shareholder is added. Only its leading "%PDF" is checked
            // at the end.
            ReporteOrganigrama.GenerarPDF(Carpeta + "malla.pdf", html, "");
            PersonaBO.AgregarPersonaANivel(PersonaBO.InsertarPersona(new PersonaDTO { nombre = "Inversiones <Norte>", numero_identificacion = "2-7",
                tipo_identificacion = "RUT", tipo_persona = 8 }), 0, 1, 0, "20", "20");
            // The angle brackets come out as entities, so the name appears literally instead of
            // becoming markup.
            Assert.Contains("2-7<br>Inversiones &lt;Norte&gt;<br>20%", ReporteOrganigrama.GenerarReporte()); // a name is shown as typed
            Assert.StartsWith("%PDF", File.ReadAllText(Carpeta + "malla.pdf"));
        }

        [Fact]
        public void ExportacionCifraLaBaseYDevuelveSuMd5()
        {
            Datos();
            string md5 = Utils.ZipArchivos(Carpeta);
            using (var md = MD5.Create())
                Assert.Equal(string.Concat(md.ComputeHash(File.ReadAllBytes(Carpeta + "Datos.zip")).Select(b => b.ToString("x2"))), md5);
            var bd = new MemoryStream();
            using (var zip = ZipFile.Read(Carpeta + "Datos.zip"))
            {
                // Reading the entry without a password throws, which shows it is encrypted.
                Assert.Throws<BadPasswordException>(() => zip["database/PermisoOperacion.sqlite"].Extract(new MemoryStream()));
                zip["database/PermisoOperacion.sqlite"].ExtractWithPassword(bd, "ZIP_PASSWORD_PLACEHOLDER"); // as in Utils.ZipArchivos
            }
            // Decrypted, the entry matches the database file byte for byte.
            Assert.Equal(File.ReadAllBytes(Carpeta + "BD/PermisoOperacion.sqlite"), bd.ToArray());
            // A report built with the MD5 contains it.
            Assert.Contains(md5, ReporteUtils.GenerarReporte(md5));
        }
    }
}
