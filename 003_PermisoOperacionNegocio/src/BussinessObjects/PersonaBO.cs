/*
 * Converts person rows from PersonaDAO into PersonaDTO objects for the callers above it, and
 * builds person entities from DTOs for inserts and updates. On reads, percentages are stored as
 * strings, so they go through StringToDecimal, and nullable numeric columns become 0 through the
 * ?? operator. Several readers then replace those percentages with values from a per-level record
 * fetched by ObtenerPersonaNivel, looking it up by person, level and relation type. Writes run the
 * other way, turning decimal percentages into strings with ToString. The class keeps no state, so
 * any required order of calls, such as adding a person to a level before updating its level
 * percentages, is enforced only by the data layer.
 */
using MoreLinq;
using PermisoOperacionDatos;
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionNegocio.BussinessObjects
{
    /// <summary>
    /// Every member is static and the class has no fields, so calls share nothing except what the
    /// data layer stores.
    /// </summary>
    public class PersonaBO
    {
        /// <summary>
        /// Fetches one row by id and copies every column into the DTO, including the con_ columns
        /// and causa, which the shorter projections further down leave out.
        /// </summary>
        public static PersonaDTO ObtenerPersona(long id)
        {
            persona p = PersonaDAO.ObtenerPersona(id);
            // Nullable numeric columns are coalesced to 0, so a stored null and a stored 0 look
            // the same to callers. For example, a null es_pep becomes 0. The entity's profesión
            // maps onto the DTO's profesion.
            return new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio,
                tiene_pasaporte = p.tiene_pasaporte ?? 0,
                numero_pasaporte = p.numero_pasaporte,
                es_pep = p.es_pep ?? 0,
                con_nombre_completo = p.con_nombre_completo,
                con_tipo_identificacion = p.con_tipo_identificacion,
                con_numero_identificacion = p.con_numero_identificacion,
                con_tiene_pasaporte = p.con_tiene_pasaporte ?? 0,
                con_numero_pasaporte = p.con_numero_pasaporte,
                con_nacionalidad = p.con_nacionalidad,
                con_fecha_nacimiento = p.con_fecha_nacimiento,
                con_sexo = p.con_sexo,
                con_domicilio_residencial = p.con_domicilio_residencial,
                con_domicilio_comercial = p.con_domicilio_comercial,
                causa = p.causa
            };
        }

        /// <summary>
        /// Builds the list in two passes. First it projects the rows for the parent, level and
        /// relation type. Then, for each person, it overwrites both percentages with the values
        /// from that person's level record.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonasPorNivel(long nivel, long tipo_relacion, long id_padre)
        {
            // The percentages set here come from the person row itself. They survive only for
            // people who have no level record for this level and relation type.
            List<PersonaDTO> personas = PersonaDAO.ObtenerPersonasPorNivel(nivel, tipo_relacion, id_padre).Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio,
                tiene_pasaporte = p.tiene_pasaporte ?? 0,
                numero_pasaporte = p.numero_pasaporte,
                es_pep = p.es_pep ?? 0,
                con_nombre_completo = p.con_nombre_completo,
                con_tipo_identificacion = p.con_tipo_identificacion,
                con_numero_identificacion = p.con_numero_identificacion,
                con_tiene_pasaporte = p.con_tiene_pasaporte ?? 0,
                con_numero_pasaporte = p.con_numero_pasaporte,
                con_nacionalidad = p.con_nacionalidad,
                con_fecha_nacimiento = p.con_fecha_nacimiento,
                con_sexo = p.con_sexo,
                con_domicilio_residencial = p.con_domicilio_residencial,
                con_domicilio_comercial = p.con_domicilio_comercial,
                causa = p.causa
            }).ToList();

            // Runs one extra data-layer query per person. The lookup key is the person id, level
            // and relation type; id_padre is not part of it.
            foreach (var p in personas)
            {
                var pn = PermisoOperacionDatos.DAO.PersonaDAO.ObtenerPersonaNivel(p.id, nivel, tipo_relacion);
                if (pn != null)
                {
                    // The level record's porcentaje_sociedad feeds the DTO's porcentaje_absoluto.
                    // For example, a level record holding "40" and "20" gives 40 and 20, whatever
                    // the person row holds.
                    p.porcentaje = StringToDecimal(pn.porcentaje);
                    p.porcentaje_absoluto = StringToDecimal(pn.porcentaje_sociedad);
                }
            }
            // The overlay changed only the DTOs in memory; nothing is written back.
            return personas;
        }

        /// <summary>
        /// Uses the full projection with no level overlay, so both percentages are the ones stored
        /// on the person row.
        /// </summary>
        public static List<PersonaDTO> ObtenerAccionistas()
        {
            return PersonaDAO.ObtenerAccionistas().Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio,
                tiene_pasaporte = p.tiene_pasaporte ?? 0,
                numero_pasaporte = p.numero_pasaporte,
                es_pep = p.es_pep ?? 0,
                con_nombre_completo = p.con_nombre_completo,
                con_tipo_identificacion = p.con_tipo_identificacion,
                con_numero_identificacion = p.con_numero_identificacion,
                con_tiene_pasaporte = p.con_tiene_pasaporte ?? 0,
                con_numero_pasaporte = p.con_numero_pasaporte,
                con_nacionalidad = p.con_nacionalidad,
                con_fecha_nacimiento = p.con_fecha_nacimiento,
                con_sexo = p.con_sexo,
                con_domicilio_residencial = p.con_domicilio_residencial,
                con_domicilio_comercial = p.con_domicilio_comercial,
                causa = p.causa
            }).ToList();

        }

        /// <summary>
        /// The parameter order here is (tipo_relacion, id_padre, nivel), while
        /// ObtenerPersonasPorNivel takes (nivel, tipo_relacion, id_padre). All three are long, so
        /// swapped arguments still compile. The percentages come from the person row, with no level
        /// overlay.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonasPorPadre(long tipo_relacion, long id_padre, long nivel)
        {
            return PersonaDAO.ObtenerPersonasPorPadre(tipo_relacion, id_padre, nivel).Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio,
                tiene_pasaporte = p.tiene_pasaporte ?? 0,
                numero_pasaporte = p.numero_pasaporte,
                es_pep = p.es_pep ?? 0,
                con_nombre_completo = p.con_nombre_completo,
                con_tipo_identificacion = p.con_tipo_identificacion,
                con_numero_identificacion = p.con_numero_identificacion,
                con_tiene_pasaporte = p.con_tiene_pasaporte ?? 0,
                con_numero_pasaporte = p.con_numero_pasaporte,
                con_nacionalidad = p.con_nacionalidad,
                con_fecha_nacimiento = p.con_fecha_nacimiento,
                con_sexo = p.con_sexo,
                con_domicilio_residencial = p.con_domicilio_residencial,
                con_domicilio_comercial = p.con_domicilio_comercial,
                causa = p.causa
            }).ToList();

        }

        /// <summary>
        /// Resolves the level record's own id from the person, level and type, then updates that
        /// record by its id. A level record for that combination must already exist, because its id
        /// is read directly. The percentage strings are passed through unparsed, so the caller
        /// decides their format.
        /// </summary>
        public static void ActualizarPersonaNivel(long id_persona, long nivel, long tipo, string porcentaje, string porcentaje_sociedad)
        {
            var id_pn = PersonaDAO.ObtenerPersonaNivel(id_persona, nivel, tipo).id;
            PersonaDAO.ActualizarPersonaNivel(id_pn, porcentaje, porcentaje_sociedad);
        }

        /// <summary>
        /// This overload has no parent filter and handles the percentages differently from the
        /// three-argument one. porcentaje stays as the value on the person row, while
        /// porcentaje_absoluto comes from the level record through
        /// ObtenerPorcentajeCorrectoSegunNivel, with one query per row.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonasPorNivel(long nivel, long tipo_relacion)
        {
            return PersonaDAO.ObtenerPersonasPorNivel(nivel, tipo_relacion).Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = ObtenerPorcentajeCorrectoSegunNivel(p, nivel, tipo_relacion),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio,
                tiene_pasaporte = p.tiene_pasaporte ?? 0,
                numero_pasaporte = p.numero_pasaporte,
                es_pep = p.es_pep ?? 0,
                con_nombre_completo = p.con_nombre_completo,
                con_tipo_identificacion = p.con_tipo_identificacion,
                con_numero_identificacion = p.con_numero_identificacion,
                con_tiene_pasaporte = p.con_tiene_pasaporte ?? 0,
                con_numero_pasaporte = p.con_numero_pasaporte,
                con_nacionalidad = p.con_nacionalidad,
                con_fecha_nacimiento = p.con_fecha_nacimiento,
                con_sexo = p.con_sexo,
                con_domicilio_residencial = p.con_domicilio_residencial,
                con_domicilio_comercial = p.con_domicilio_comercial,
                causa = p.causa
            }).ToList();

        }

        /// <summary>
        /// Returns the level record's porcentaje_sociedad as a decimal, or 0 when the person has no
        /// record for this level and type.
        /// </summary>
        private static decimal ObtenerPorcentajeCorrectoSegunNivel(persona p, long nivel, long tipo_relacion)
        {
            var pn = PersonaDAO.ObtenerPersonaNivel(p.id, nivel, tipo_relacion);
            // Falls back to 0, not to the person row's own porcentaje_absoluto. For example, a row
            // holding "15" with no level record yields 0 here, whereas the three-argument
            // ObtenerPersonasPorNivel would keep 15.
            if(pn==null)
            {
                return 0;
            }
            return StringToDecimal(pn.porcentaje_sociedad);
        }
        /// <summary>
        /// Copies only nivel into each PersonaNivelDTO; every other DTO member keeps its default
        /// value.
        /// </summary>
        public static List<PersonaNivelDTO> ObtenerPersonasPorPersonaNivel(long nivel, long tipo_relacion)
        {
            return PersonaDAO.ObtenerPersonasPorPersonaNivel(nivel, tipo_relacion).Select(p => new PersonaNivelDTO()
            {
                nivel = p.nivel,

            }).ToList();

        }

        /// <summary>
        /// No id is set, and the long that comes back is whatever the data layer returns for the
        /// new row. The percentages become strings through decimal.ToString under the current
        /// culture, which keeps the scale: 12.50m becomes "12.50". StringToDecimal reads such
        /// strings back correctly only under the same culture.
        /// </summary>
        public static long InsertarPersona(PersonaDTO p)
        {
            persona persona = new persona()
            {
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = p.porcentaje.ToString(),
                porcentaje_absoluto = p.porcentaje_absoluto.ToString(),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesión = p.profesion,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio,
                tiene_pasaporte = p.tiene_pasaporte,
                numero_pasaporte = p.numero_pasaporte,
                es_pep = p.es_pep,
                con_nombre_completo = p.con_nombre_completo,
                con_tipo_identificacion = p.con_tipo_identificacion,
                con_numero_identificacion = p.con_numero_identificacion,
                con_tiene_pasaporte = p.con_tiene_pasaporte,
                con_numero_pasaporte = p.con_numero_pasaporte,
                con_nacionalidad = p.con_nacionalidad,
                con_fecha_nacimiento = p.con_fecha_nacimiento,
                con_sexo = p.con_sexo,
                con_domicilio_residencial = p.con_domicilio_residencial,
                con_domicilio_comercial = p.con_domicilio_comercial,
                causa = p.causa
            };

            return PersonaDAO.InsertarPersona(persona);
        }
        /// <summary>
        /// Uses the same mapping as InsertarPersona plus the id, and every column is set from the
        /// DTO. A DTO that came from ObtenerPersonas, ObtenerPersonasDinamico,
        /// ObtenerPersonasPorTipo or ObtenerPersonasCheckeadas lacks the fields those projections
        /// skip, so it carries nulls or defaults for them into this entity.
        /// </summary>
        public static long ActualizarPersona(PersonaDTO p)
        {
            persona persona = new persona()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = p.porcentaje.ToString(),
                porcentaje_absoluto = p.porcentaje_absoluto.ToString(),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesión = p.profesion,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio,
                tiene_pasaporte = p.tiene_pasaporte,
                numero_pasaporte = p.numero_pasaporte,
                es_pep = p.es_pep,
                con_nombre_completo = p.con_nombre_completo,
                con_tipo_identificacion = p.con_tipo_identificacion,
                con_numero_identificacion = p.con_numero_identificacion,
                con_tiene_pasaporte = p.con_tiene_pasaporte,
                con_numero_pasaporte = p.con_numero_pasaporte,
                con_nacionalidad = p.con_nacionalidad,
                con_fecha_nacimiento = p.con_fecha_nacimiento,
                con_sexo = p.con_sexo,
                con_domicilio_residencial = p.con_domicilio_residencial,
                con_domicilio_comercial = p.con_domicilio_comercial,
                causa = p.causa
            };

            return PersonaDAO.ActualizarPersona(persona);
        }

        /// <summary>
        /// Passes straight through to the data layer; the percentages stay strings, so their
        /// formatting is up to the caller.
        /// </summary>
        public static void AgregarPersonaANivel(long id_persona, long nivel, long tipo_relacion, long id_padre, string porcentaje, string porcentaje_sociedad)
        {
            PersonaDAO.AgregarPersonaANivel(id_persona, nivel, tipo_relacion, id_padre, porcentaje, porcentaje_sociedad);
        }

        /// <summary>
        /// Uses a shorter projection that stops at profesion. gerente_apoderado, patrimonio, the
        /// passport and PEP fields, the con_ fields and causa are left unset on the DTOs.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonas()
        {
            return PersonaDAO.ObtenerPersonas().Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión
            }).ToList();

        }

        /// <summary>
        /// Hands the filter string to the data layer unchanged. The projection matches
        /// ObtenerPersonas plus causa.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonasDinamico(string filtro)
        {
            return PersonaDAO.ObtenerPersonasDinamico(filtro).Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                causa = p.causa
            }).ToList();

        }

        /// <summary>
        /// Uses the same field subset as ObtenerPersonasDinamico: everything up to profesion, plus
        /// causa.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonasPorTipo(long tipo)
        {
            return PersonaDAO.ObtenerPersonasPorTipo(tipo).Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                causa = p.causa
            }).ToList();

        }

        /// <summary>
        /// Removes a person from a level by person, level and type; no parent id is involved.
        /// </summary>
        public static void EliminarPersonaDeNivel(long id_persona, long nivel, long tipo)
        {
            PersonaDAO.EliminarPersonaDeNivel(id_persona, nivel, tipo);
        }

        /// <summary>
        /// Delegates entirely to the data layer.
        /// </summary>
        public static void LimpiarPersona(long id)
        {
            PersonaDAO.LimpiarPersona(id);
        }

        /// <summary>
        /// Takes only the field id, unlike AgregarPersonaCheckIdCampo, which takes both the field
        /// and the person.
        /// </summary>
        public static void EliminarPersonaCheckIdCampo(long id_campo)
        {
            PersonaDAO.EliminarPersonaCheckIdCampo(id_campo);

        }

        public static void AgregarPersonaCheckIdCampo(long id_campo, long id_persona)
        {
            PersonaDAO.AgregarPersonaCheckIdCampo(id_campo, id_persona);
        }

        /// <summary>
        /// Returns true exactly when the data layer yields a check record for the field and person
        /// pair, and false when it yields null.
        /// </summary>
        public static bool ObtenerCheckIdCampo(long id_campo, long id_persona)
        {
            persona_check pc = PersonaDAO.ObtenerCheckIdCampo(id_campo, id_persona);
            if (pc == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// First collects the ids of the people checked for the field. It then loads persons
        /// through ObtenerPersonas and keeps those whose id is in that list. Because the filter
        /// walks over people rather than checks, two checks for the same person still yield one
        /// DTO. No checks yields an empty list. The projection has the same reduced field set as
        /// ObtenerPersonas.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonasCheckeadas(long id_campo)
        {
            // Contains on this List is a linear scan, so the cost grows with the number of people
            // times the number of checks.
            List<long> Id_Personas = ObtenerTodosLosChecks(id_campo).Select(c => c.id_persona).ToList();

            return PersonaDAO.ObtenerPersonas().Where(p => Id_Personas.Contains(p.id)).Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión
            }).ToList();
        }
        /// <summary>
        /// Keeps only the field id and person id from each check row.
        /// </summary>
        public static List<PersonaCheckDTO> ObtenerTodosLosChecks(long id_campo)
        {
            return PersonaDAO.ObtenerTodosLosChecks(id_campo).Select(c => new PersonaCheckDTO()
            {
                id_campo = c.id_campo,
                id_persona = c.id_persona

            }).ToList();
        }
        /// <summary>
        /// decimal.TryParse sets d to 0 whenever parsing fails, so null, an empty string, "abc" or
        /// a value beyond the decimal range all return 0, never an exception. Parsing uses the
        /// current culture. "33.3" gives 33.3 where the period is the decimal separator, but where
        /// it is a group separator the same text is read differently.
        /// </summary>
        public static decimal StringToDecimal(string s)
        {
            decimal d = 0;
            decimal.TryParse(s, out d);
            return d;
        }

        /// <summary>
        /// Copies only id and porcentaje_faltante across, renaming the field to porcentajeFaltante.
        /// </summary>
        public static PorcentajeDTO ObtenerPorcentaje(long id)
        {
            porcentaje p = PersonaDAO.ObtenerPorcentaje(id);

            // Mapear de porcentaje a PorcentajeDTO
            PorcentajeDTO dto = new PorcentajeDTO
            {
                id = p.id,
                porcentajeFaltante = p.porcentaje_faltante
            };

            return dto;
        }

        /// <summary>
        /// Reverses the mapping in ObtenerPorcentaje, so the id picks the row whose
        /// porcentaje_faltante is updated.
        /// </summary>
        public static void ActualizarPorcentaje(PorcentajeDTO p)
        {
            porcentaje p1 = new porcentaje()
            {
                id = p.id,
                porcentaje_faltante = p.porcentajeFaltante,
            };
            PersonaDAO.ActualizarPorcentaje(p1);
        }
        /// <summary>
        /// Returns a double straight from the data layer, while the other percentages here are
        /// decimals, so comparing them needs an explicit conversion.
        /// </summary>
        public static double PorcentajeTotal()
        {
            return PersonaDAO.PorcentajeTotal();
        }

        /// <summary>
        /// Takes only the state string, with no person id.
        /// </summary>
        public static void ActualizarEstadoPersona(string estado)
        {
            PersonaDAO.ActualizarEstadoPersona(estado);
        }
        /// <summary>
        /// Returns the state string exactly as the data layer gives it.
        /// </summary>
        public static string TraerEstadoPersona()
        {
            return PersonaDAO.TraerEstadoPersona();
        }

        /// <summary>
        /// Works like the three-argument ObtenerPersonasPorNivel, but its projection stops at
        /// patrimonio, and the result is deduplicated by id after the level overlay.
        /// </summary>
        public static List<PersonaDTO> ObtenerPersonasPorNivelId(long nivel, long tipo_relacion, long id)
        {
            List<PersonaDTO> personas = PersonaDAO.ObtenerPersonasPorNivelId(nivel, tipo_relacion, id).Select(p => new PersonaDTO()
            {
                id = p.id,
                nombre = p.nombre,
                numero_identificacion = p.numero_identificacion,
                porcentaje = StringToDecimal(p.porcentaje),
                porcentaje_absoluto = StringToDecimal(p.porcentaje_absoluto),
                tipo_identificacion = p.tipo_identificacion,
                tipo_persona = p.tipo_persona,
                cap_pagado_en_sociedad_postulante = p.cap_pagado_en_sociedad_postulante ?? 0,
                cap_suscrito_en_sociedad = p.cap_suscrito_en_sociedad ?? 0,
                domicilio = p.domicilio,
                es_controlador = p.es_controlador ?? 0,
                estado_civil = p.estado_civil,
                fecha_nacimiento = p.fecha_nacimiento,
                num_acciones_suscritas = p.num_acciones_suscritas ?? 0,
                pais_nacionalidad = p.pais_nacionalidad,
                pais_residencia = p.pais_residencia,
                profesion = p.profesión,
                gerente_apoderado = p.gerente_apoderado,
                patrimonio = p.patrimonio
            }).ToList();

            // The overlay runs before deduplication, so a repeated id triggers one lookup per
            // copy. Every copy uses the same lookup key and gets the same percentages, so which
            // copy survives does not change those values.
            foreach (var p in personas)
            {
                var pn = PermisoOperacionDatos.DAO.PersonaDAO.ObtenerPersonaNivel(p.id, nivel, tipo_relacion);
                if (pn != null)
                {
                    p.porcentaje = StringToDecimal(pn.porcentaje);
                    p.porcentaje_absoluto = StringToDecimal(pn.porcentaje_sociedad);
                }
            }

            // Filtrar para eliminar duplicados por ID
            personas = personas.DistinctBy(p => p.id).ToList();

            // MoreLinq's DistinctBy keeps the first element for each id in list order. For
            // example, ids [5, 7, 5] become [5, 7], keeping the first entry for 5.
            return personas;
        }

        /// <summary>
        /// Returns the name directly from the data layer.
        /// </summary>
        public static string ObtenerNombreSociedadPostulante()
        {
            return PersonaDAO.ObtenerNombreSociedadPostulante();
        }
    }
}
