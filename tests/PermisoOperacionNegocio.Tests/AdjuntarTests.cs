/*
 * Checks the attachment business object on catalogue 4 and on catalogue entries added by a test.
 * It covers registering, counting, updating and deleting files, the validation that lists records
 * whose file is gone, and each entry's "not attached" flag. Adjuntar places every path inside
 * Carpeta and finds the new record's id by that path.
 */
using System;
using System.IO;
using System.Linq;
using PermisoOperacionDatos;
using PermisoOperacionNegocio.BussinessObjects;
using PermisoOperacionNegocio.DTO;
using Xunit;

namespace PermisoOperacionNegocio.Tests
{
    public class AdjuntarTests : Plantilla
    {
        /// <summary>
        /// Registers a record for catalogue 4 and returns its id. With enDisco false only the
        /// record exists, which gives the validations a missing file to report.
        /// </summary>
        long Adjuntar(string nombre, bool enDisco)
        {
            var ruta = Carpeta + nombre;
            if (enDisco) File.WriteAllText(ruta, "pdf");
            FormularioAdjuntarBO.AgregarArchivo(new ArchivoDTO { id_catalogo_archivos = 4, nombre_archivo = ruta, tamaño = 3, md5 = "m", descripcion = nombre });
            return FormularioAdjuntarBO.ObtenerArchivosPorCatalogo(4).Single(x => x.nombre_archivo == ruta).id;
        }

        [Fact]
        public void RegistraLeeActualizaYEliminaArchivos()
        {
            var id = Adjuntar("escritura.pdf", true);
            Adjuntar("perdido.pdf", false);
            Assert.Equal(2, FormularioAdjuntarBO.ContarArchivos(4));
            FormularioAdjuntarBO.ActualizarDescripcion(id, "Escritura social");
            var a = FormularioAdjuntarBO.ObtenerArchivo(id);
            Assert.Equal("Escritura social 3", a.descripcion + " " + a.tamaño);
            // Only the record whose file is gone from disk is reported.
            Assert.Contains("perdido.pdf", Assert.Single(ValidacionesBO.ObtenerValidacionesArchivos()));

            // Deleting by path and id removes both the file on disk and the record, so one record
            // is left.
            FormularioAdjuntarBO.EliminarArchivo(a.nombre_archivo, id);
            Assert.False(File.Exists(a.nombre_archivo));
            Assert.Equal(1, FormularioAdjuntarBO.ContarArchivos(4));
        }

        [Fact]
        public void ElCatalogoNumeraLasEntradasYGuardaQueNoSeAdjuntara()
        {
            // Two entries of tipo 99 are added. The listing numbers them 1 and 2 in inc, and shows
            // the set flag as "Sí" plus the number from ayuda_num ("P3" gives "Sí3") and the unset
            // flag as "No".
            Agregar(new catalogo_archivos { id = 9901, tipo = 99, postulante = 1, renovante = 0, ayuda_num = "P3" },
                    new catalogo_archivos { id = 9902, tipo = 99, postulante = 0, renovante = 1, ayuda_num = "7" });
            var lista = FormularioAdjuntarBO.ObtenerFormulario(99);
            Assert.Equal(new[] { "1 Sí3 No", "2 No Sí7" }, lista.Select(c => c.inc + " " + c.postulante + " " + c.renovante));

            // The flag starts false and is set only for 9901. 9902 stays false.
            Assert.False(FormularioAdjuntarBO.ObtenerEstadoAdjuntaArchivo(9901));
            FormularioAdjuntarBO.ActualizarEstadoAdjuntaArchivo(true, 9901);
            Assert.True(FormularioAdjuntarBO.ObtenerCatalogoArchivo(9901).no_adjunta_archivo);
            Assert.False(FormularioAdjuntarBO.ObtenerEstadoAdjuntaArchivo(9902));
        }

        [Fact]
        public void UnArchivoOCatalogoDesconocidoFalla()
        {
            // An unknown path and id, or an unknown catalogue entry, throw instead of being
            // ignored.
            Assert.Throws<InvalidOperationException>(() => FormularioAdjuntarBO.EliminarArchivo(Carpeta + "nada.pdf", 999999));
            Assert.Throws<NullReferenceException>(() => FormularioAdjuntarBO.ObtenerEstadoAdjuntaArchivo(999999));
        }
    }
}
