/*
 * Checks PersonaBO's person storage: placing persons in levels with relative and absolute
 * percentages, the level-4 grouping, check marks per field, deletion only once a person is
 * unplaced, the percentage total and the shared state. Persona inserts a person identified by
 * their name and returns the new id, and the other tests place that id with AgregarPersonaANivel.
 */
using System;
using System.Linq;
using PermisoOperacionNegocio.DTO;
using Xunit;
using static PermisoOperacionNegocio.BussinessObjects.PersonaBO;

namespace PermisoOperacionNegocio.Tests
{
    public class PersonaTests : Plantilla
    {
        internal static long Persona(string nombre, long tipo = 1)
        {
            return InsertarPersona(new PersonaDTO { nombre = nombre, tipo_persona = tipo, numero_identificacion = nombre, tipo_identificacion = "RUT" });
        }

        [Fact]
        public void UbicaPersonasEnNivelesConSusPorcentajesYChecks()
        {
            long soc = Persona("Soc", 2), ana = Persona("Ana");
            // The arguments after the person are the level, a second key, the parent id, and the
            // relative and absolute percentages as text. Ana holds 40 at level 0 and 50/30 under
            // soc at level 1. The update changes only that level 1 row, to 25/15.
            AgregarPersonaANivel(soc, 0, 1, 0, "60", "60");
            AgregarPersonaANivel(ana, 0, 1, 0, "40", "40");
            AgregarPersonaANivel(ana, 1, 1, soc, "50", "30"); // the same person holds another share one level down
            ActualizarPersonaNivel(ana, 1, 1, "25", "15");

            Assert.Equal(new[] { soc, ana }, ObtenerPersonasPorNivel(0, 1, 0).Select(p => p.id).OrderBy(i => i));
            var enSoc = Assert.Single(ObtenerPersonasPorNivel(1, 1, soc));
            Assert.Equal(new[] { 25m, 15m }, new[] { enSoc.porcentaje, enSoc.porcentaje_absoluto });
            Assert.Equal(40m, ObtenerPersonasPorNivel(0, 1).Single(p => p.id == ana).porcentaje_absoluto);
            // ObtenerPersonasDinamico with "tipo_persona == 2" returns only soc.
            Assert.Equal(new[] { soc }, ObtenerPersonasDinamico("tipo_persona == 2").Select(p => p.id));

            // A check ties one person to field 9200. EliminarPersonaCheckIdCampo takes only the
            // field and removes all of its checks.
            AgregarPersonaCheckIdCampo(9200, ana);
            Assert.True(ObtenerCheckIdCampo(9200, ana));
            Assert.False(ObtenerCheckIdCampo(9200, soc));
            Assert.Equal(ana, Assert.Single(ObtenerPersonasCheckeadas(9200)).id);
            EliminarPersonaCheckIdCampo(9200);
            Assert.Empty(ObtenerTodosLosChecks(9200));
        }

        [Fact]
        public void ElNivel4IncluyeLosNivelesMasProfundos()
        {
            long tres = Persona("Tres"), cinco = Persona("Cinco");
            AgregarPersonaANivel(tres, 3, 1, 0, "10", "1");
            AgregarPersonaANivel(cinco, 5, 1, 0, "10", "1");
            Assert.Equal(new[] { tres }, ObtenerPersonasPorNivel(3, 1).Select(p => p.id));
            // Level 3 returns only its own persons, while asking for level 4 returns the person
            // stored at level 5.
            Assert.Equal(new[] { cinco }, ObtenerPersonasPorNivel(4, 1).Select(p => p.id));
        }

        [Fact]
        public void UnaPersonaSeBorraSoloSiNoQuedaEnNingunNivel()
        {
            long ana = Persona("Ana");
            AgregarPersonaANivel(ana, 0, 1, 0, "40", "40");
            AgregarPersonaANivel(ana, 0, 2, 0, "", "");
            // LimpiarPersona deletes a person only when no level row is left. While the (0, 2) row
            // remains, Ana survives; once it is removed too, Ana is deleted.
            EliminarPersonaDeNivel(ana, 0, 1);
            LimpiarPersona(ana);
            Assert.Empty(ObtenerPersonasPorNivel(0, 1, 0));
            Assert.Equal("Ana", ObtenerPersona(ana).nombre);
            EliminarPersonaDeNivel(ana, 0, 2);
            LimpiarPersona(ana);
            Assert.DoesNotContain(ObtenerPersonas(), p => p.id == ana);
        }

        [Fact]
        public void ElTotalSumaLosPorcentajesYElEstadoSeGuardaParaTodos()
        {
            InsertarPersona(new PersonaDTO { nombre = "Ana", tipo_persona = 1, porcentaje_absoluto = 25m });
            PermisoOperacionDatos.DAO.PersonaDAO.InsertarPersona(new PermisoOperacionDatos.persona { nombre = "Sin porcentaje", tipo_persona = 1 });
            // The total adds porcentaje_absoluto, and a person stored without one adds nothing: 25
            // + nothing = 25.
            Assert.Equal(25, PorcentajeTotal());
            // The state is written without naming a person and read back as a single value, "S".
            ActualizarEstadoPersona("S");
            Assert.Equal("S", TraerEstadoPersona());
        }

        [Fact]
        public void SinPersonaOSinFilaDeNivelNoSeGuardaElPorcentaje()
        {
            long ana = Persona("Ana");
            // Updating a level row that does not exist, or placing an unknown person, throws
            // NullReferenceException and stores nothing at level 0.
            Assert.Throws<NullReferenceException>(() => ActualizarPersonaNivel(ana, 0, 1, "10", "10"));
            Assert.Throws<NullReferenceException>(() => AgregarPersonaANivel(999999, 0, 1, 0, "10", "10"));
            Assert.Empty(ObtenerPersonasPorNivel(0, 1, 0));
        }
    }
}
