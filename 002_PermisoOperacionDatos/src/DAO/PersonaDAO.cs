using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace PermisoOperacionDatos.DAO
{
    /// <summary>
    /// Every method opens its own short-lived context, so returned entities are detached once the
    /// method returns and lazy navigation on them cannot load after that.
    /// </summary>
    public class PersonaDAO
    {
        /// <summary>
        /// Obtener una persona en base al id
        /// </summary>
        /// <param name="id">Id de la persona</param>
        /// <returns>Una persona</returns>
        public static persona ObtenerPersona(long id)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var persona = db.persona.Where(p => p.id == id).FirstOrDefault();
                return persona;
            }
        }

        /// <summary>
        /// Obtener una persona en base al id
        /// </summary>
        /// <param name="id">Id de la personaNivel</param>
        /// <returns>Una persona</returns>
        public static persona_nivel ObtenerPersonaNivel(long id)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var personaNivel = db.persona_nivel.Where(p => p.id == id).FirstOrDefault();
                return personaNivel;
            }
        }

        /// <summary>
        /// Traer todas las personas
        /// </summary>
        /// <returns>Una lista de personas</returns>
        public static List<persona> ObtenerPersonas()
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var personas = db.persona.ToList();
                return personas;
            }
        }

        /// <summary>
        /// Traer las personas que cumplan el filtro dinamico
        /// </summary>
        /// <returns>Una lista de personas</returns>
        public static List<persona> ObtenerPersonasDinamico(String filtro)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // The string is parsed as a System.Linq.Dynamic.Core predicate against persona, so
                // it must name persona members and parse under that syntax or the call throws.
                var personas = db.persona.Where(filtro).ToList();
                return personas;
            }
        }

        public static List<persona> ObtenerPersonasPorTipo(long tipo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var personas = db.persona.Where(pn => pn.tipo_persona == tipo).ToList<persona>();
                return personas;
            }
        }

        public static List<persona> ObtenerPersonasPorNivel (long nivel, long tipo_relacion, long id_padre)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // No Distinct here, so a person linked twice under the same parent, level and
                // relation comes back twice.
                var personasNivel = db.persona_nivel.Where(pn => pn.nivel == nivel && 
                                                pn.tipo_relacion == tipo_relacion && pn.persona_padre == id_padre).Select(pn => pn.persona).ToList<persona>();
                return personasNivel;
            }
        }

        public static List<persona> ObtenerAccionistas()
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Relation type 1 is the one this method treats as shareholders; Distinct
                // collapses a person who holds several shareholder links into one entry.
                var personasNivel = db.persona_nivel.Where(pn => pn.tipo_relacion == 1).Select(pn => pn.persona).Distinct().ToList();
                return personasNivel;
            }
        }

        /// <summary>
        /// Traer las personas entrelazadas a una persona especifica
        /// </summary>
        /// <param name="tipo_relacion"> Tipo Relacion </param>
        /// <param name="id_padre">Id persona padre de la relacion</param>
        /// <param name="nivel">Nivel actual</param>
        /// <returns>Lista de personas</returns>
        public static List<persona> ObtenerPersonasPorPadre(long tipo_relacion, long id_padre, long nivel)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                List<persona> personas = db.persona_nivel.Where(pn => pn.tipo_relacion == tipo_relacion && pn.persona_padre == id_padre && pn.nivel == nivel).Select(pn => pn.persona).ToList<persona>();
                return personas;
            }
        }

        /// <summary>
        /// Trae todas las personas segun su nivel y relacion
        /// </summary>
        /// <param name="nivel"> Nivel actual </param>
        /// <param name="tipo_relacion">Tipo de relacion</param>
        /// <returns>Devuelve lista de personas que respondan a estos parametros</returns>
        public static List<persona_nivel> ObtenerPersonasPorPersonaNivel(long nivel, long tipo_relacion)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Levels below 4 match exactly; from 4 up every deeper level is folded in, so
                // nivel 4 returns rows at 4, 5, 6 and beyond.
                if (nivel < 4)
                {
                    var personasNivel = db.persona_nivel.Where(pn => pn.nivel == nivel && pn.tipo_relacion == tipo_relacion).ToList<persona_nivel>();
                    return personasNivel;
                }
                else
                {
                    var personasNivel = db.persona_nivel.Where(pn => pn.nivel >= nivel && pn.tipo_relacion == tipo_relacion).ToList<persona_nivel>();
                    return personasNivel;
                }
            }
        }

        /// <summary>
        /// Trae todas las personas segun su nivel y relacion
        /// </summary>
        /// <param name="nivel"> Nivel actual </param>
        /// <param name="tipo_relacion">Tipo de relacion</param>
        /// <returns>Devuelve lista de personas que respondan a estos parametros</returns>
        public static List<persona> ObtenerPersonasPorNivel(long nivel, long tipo_relacion)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Same level rule as ObtenerPersonasPorPersonaNivel: exact match below 4, "this
                // level or deeper" from 4 up.
                if (nivel < 4)
                {
                    var personasNivel = db.persona_nivel.Where(pn => pn.nivel == nivel && 
                                                    pn.tipo_relacion == tipo_relacion).Select(pn => pn.persona).ToList<persona>();
                    return personasNivel;
                }
                else
                {
                    var personasNivel = db.persona_nivel.Where(pn => pn.nivel >= nivel && pn.tipo_relacion == tipo_relacion).Select(pn => pn.persona).ToList<persona>();
                    return personasNivel;
                }
            }
        }

        /// <summary>
        /// Insertar persona
        /// </summary>
        /// <param name="p">Persona</param>
        /// <returns>Id de la persona</returns>
        public static long InsertarPersona (persona p)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // SaveChanges fills in the store-generated id on p, which is why it is read after
                // saving.
                db.persona.Add(p);
                db.SaveChanges();
                return p.id;
            }
        }
        
        /// <summary>
        /// Actualizar persona
        /// </summary>
        /// <param name="p">Persona</param>
        public static long ActualizarPersona(persona p)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Attaching and marking the whole entity Modified writes every column, so p must
                // carry all current values, not just the changed ones.
                db.persona.Attach(p);
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return p.id;
            }
        }

        /// <summary>
        /// Returns the first link matching person, level and relation, or null when none exists.
        /// </summary>
        public static persona_nivel ObtenerPersonaNivel(long id_persona, long nivel, long tipo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var pn = db.persona_nivel.Where(p => p.nivel == nivel && p.id_persona == id_persona && p.tipo_relacion == tipo).FirstOrDefault();
                return pn;
            }
        }

        /// <summary>
        /// Agregar una persona a un nivel dado
        /// </summary>
        /// <param name="id_persona">Id de la persona a agregar</param>
        /// <param name="nivel">Nivel actual</param>
        /// <param name="tipo_relacion">Tipo de relacion</param>
        /// <param name="id_padre">Persona a compartir la relacion</param>
        public static void AgregarPersonaANivel(long id_persona, long nivel, long tipo_relacion, long id_padre, String porcentaje, String porcentaje_sociedad)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Throws NullReferenceException if id_persona does not exist; the new link takes
                // its person id from the navigation collection it is added to.
                db.persona.Where(p => p.id == id_persona).FirstOrDefault().persona_nivel.Add(new persona_nivel()
                {
                    nivel = nivel,
                    tipo_relacion = tipo_relacion,
                    persona_padre = id_padre,
                    porcentaje = porcentaje,
                    porcentaje_sociedad = porcentaje_sociedad
                });
                db.SaveChanges();
            }
        }

        public static void ActualizarPersonaNivel(long id_persona_nivel, string porcentaje, string porcentaje_sociedad)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Throws NullReferenceException if the id is not found; the percentages are stored
                // as strings as given, without parsing.
                persona_nivel per_nivel = db.persona_nivel.Where(p => p.id == id_persona_nivel).FirstOrDefault();
                per_nivel.porcentaje = porcentaje;
                per_nivel.porcentaje_sociedad = porcentaje_sociedad;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Eliminar persona de un nivel y relacion determinada
        /// </summary>
        /// <param name="id_persona">Persona a eliminar</param>
        /// <param name="nivel">Nivel</param>
        /// <param name="tipo">Tipo relacion</param>
        public static void EliminarPersonaDeNivel(long id_persona, long nivel, long tipo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Only the first matching link is removed, so duplicate links for the same person,
                // level and relation need repeated calls.
                persona_nivel p = db.persona_nivel.Where(per => per.id_persona == id_persona && per.nivel == nivel && per.tipo_relacion == tipo).FirstOrDefault();

                // Remover el persona nivel; a link that does not exist leaves nothing to remove.
                if (p == null) return;
                db.persona_nivel.Remove(p);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Elimina personas que no esten en niveles
        /// </summary>
        /// <param name="id">id de la persona a limpiar</param>
        public static void LimpiarPersona(long id)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Si no hay personas niveles entonces remover la persona
                if (db.persona_nivel.Where(per => per.id_persona == id).Count() == 0)
                {
                    persona p = db.persona.Where(per => per.id == id).FirstOrDefault();
                    db.persona.Remove(p);
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Eliminar persona check con ID del campo
        /// </summary>
        /// <param name="id_campo">ID del campo</param>
        public static void EliminarPersonaCheckIdCampo(long id_campo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Each removal is only marked on the context during the loop and all of them are
                // written together by the single SaveChanges after it.
                foreach (persona_check per in db.persona_check.Where(pc => pc.id_campo == id_campo))
                {
                    db.persona_check.Remove(per);
                }
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Agregar persona check con ID del campo
        /// </summary>
        /// <param name="id_campo">ID del campo</param>
        /// <param name="id_persona">ID del persona a la que se le relaciono el campo</param>
        public static void AgregarPersonaCheckIdCampo(long id_campo, long id_persona)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                db.persona_check.Add(new persona_check() { 
                    id_campo = id_campo,
                    id_persona = id_persona
                });
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Obtener Check con el id del campo
        /// </summary>
        /// <param name="id_campo">ID del campo</param>
        /// <param name="id_persona">ID de la persona a la que pertenece el campo</param>
        /// <returns>Check encontrado</returns>
        public static persona_check ObtenerCheckIdCampo(long id_campo, long id_persona)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var check = db.persona_check.Where(pc => pc.id_campo == id_campo && pc.id_persona == id_persona).FirstOrDefault();
                return check;
            }
        }

        /// <summary>
        /// Obtener lista completa de persona_check en base al id del campo
        /// </summary>
        /// <param name="id_campo">ID del campo</param>
        /// <returns>Lista de persona checks</returns>
        public static List<persona_check> ObtenerTodosLosChecks(long id_campo)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var checks = db.persona_check.Where(pc => pc.id_campo == id_campo).ToList();
                return checks;
            }
        }

        /// <summary>
        /// Obtener porcentaje
        /// </summary>
        /// <param name="id">ID del porcentaje a buscar</param>
        /// <returns>Porcentaje encontrado</returns>
        public static porcentaje ObtenerPorcentaje(long id)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                var porcentaje = db.porcentaje.Where(p => p.id == id).FirstOrDefault();
                return porcentaje;
            }
        }

        /// <summary>
        /// Actualizar porcentaje
        /// </summary>
        /// <param name="p">Porcentaje actualizado</param>
        public static void ActualizarPorcentaje(porcentaje p)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                db.porcentaje.Attach(p);
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
            }
        }


        /// <summary>
        /// Sums porcentaje_absoluto over every persona row, not only shareholders; for example
        /// "25", "" and "30.5" give 55.5.
        /// </summary>
        public static double PorcentajeTotal()
        {
            try
            {
                double total = 0;
                using (PermisoOperacionEntities db = new PermisoOperacionEntities())
                {
                    var listaPersonas = db.persona.OrderBy(t => t.id).ToList();
                    foreach (persona item in listaPersonas)
                    {
                        // An empty or missing value counts as zero; this also changes the tracked
                        // entity, but no SaveChanges follows, so nothing is written back.
                        item.porcentaje_absoluto = (string.IsNullOrEmpty(item.porcentaje_absoluto) ? "0" : item.porcentaje_absoluto);
                        // Double.Parse uses the current culture, so the decimal separator in
                        // stored values must match it or a FormatException is thrown.
                        total = total + Double.Parse(item.porcentaje_absoluto);
                    }

                }
                return total;
            }
            catch (Exception)
            {
                throw;
            }

        }

        public static void ActualizarEstadoPersona(string estado) 
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // The update has no WHERE clause, so every persona row gets the same estado; the
                // trailing select 0 only gives SqlQuery a row to read.
                db.Database.SqlQuery<long>("update persona set estado = @p0; select 0; ", estado).FirstOrDefault();
            }

        }

        public static string TraerEstadoPersona()
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Because estado is set for all rows at once, the first distinct value stands for
                // the whole set; the result is null when there are no persons.
                var estado = db.persona.Select(p => p.estado).Distinct().FirstOrDefault();
                return estado;
            }
        }

        /// <summary>
        /// Traer las personas entrelazadas a una persona especifica
        /// </summary>
        /// <param name="id">Id de la persona </param>
        /// <param name="tipo_relacion"> Tipo Relacion </param>
        /// <param name="nivel">Nivel actual</param>
        /// <returns>Lista de personas</returns>
        public static List<persona> ObtenerPersonasPorNivelId(long nivel, long tipo_relacion, long id)
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Same level rule as the other level queries, here limited to children of the
                // given parent id.
                if (nivel < 4) {
                    List<persona> personas = db.persona_nivel.Where(pn => pn.nivel == nivel && pn.tipo_relacion == tipo_relacion && pn.persona_padre == id).Select(pn => pn.persona).ToList<persona>();
                return personas;
                }
                else {
                    List<persona> personas = db.persona_nivel.Where(pn => pn.nivel >= nivel && pn.tipo_relacion == tipo_relacion && pn.persona_padre == id).Select(pn => pn.persona).ToList<persona>();
                return personas;
                }
            }
        }

        public static string ObtenerNombreSociedadPostulante()
        {
            using (PermisoOperacionEntities db = new PermisoOperacionEntities())
            {
                // Reads the value of the campos row with id 2; the result is null when that row is
                // missing.
                var nombreSociedad = db.campos.Where(ca => ca.id == 2).Select(ca => ca.valor).FirstOrDefault();
                return nombreSociedad; 
            }
        }
    }
}
