/*
 * Carries the data of one person in a form: identification, nationality, residence and personal
 * details, ownership percentages, share and capital figures, and a second group of identity and
 * address fields under the con_ prefix. Yes/no items such as es_controlador, tiene_pasaporte,
 * con_tiene_pasaporte and es_pep are longs, and dates are strings.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class PersonaDTO
    {
        public long id { get; set; }
        public string nombre { get; set; }
        public long tipo_persona { get; set; }
        public long tipo_relacion { get; set; }
        public string numero_identificacion { get; set; }
        public string tipo_identificacion { get; set; }
        public decimal porcentaje { get; set; }
        public decimal porcentaje_absoluto { get; set; }
        public string domicilio { get; set; }
        public long num_acciones_suscritas { get; set; }
        public long cap_suscrito_en_sociedad { get; set; }
        public long cap_pagado_en_sociedad_postulante { get; set; }
        public long es_controlador { get; set; }
        public string pais_nacionalidad { get; set; }
        public string pais_residencia { get; set; }
        public string fecha_nacimiento { get; set; }
        public string estado_civil { get; set; }
        public string profesion { get; set; }
        public string gerente_apoderado { get; set; }
        public string patrimonio { get; set; }
        public long tiene_pasaporte { get; set; }
        public string numero_pasaporte { get; set; }
        public long es_pep { get; set; }
        public string con_nombre_completo { get; set; }
        public string con_tipo_identificacion { get; set; }
        public string con_numero_identificacion { get; set; }
        public long con_tiene_pasaporte { get; set; }
        public string con_numero_pasaporte { get; set; }
        public string con_nacionalidad { get; set; }
        public string con_fecha_nacimiento { get; set; }
        public string con_sexo { get; set; }
        public string con_domicilio_residencial { get; set; }
        public string con_domicilio_comercial { get; set; }
        public string causa { get; set; }
        /// <summary>
        /// Builds a label from the identification number, its type and the name. A null
        /// numero_identificacion returns null. Otherwise number "123", type "A" and name "B" give
        /// "123 (A) | B". A null type or name leaves its part empty, because string concatenation
        /// treats null as empty.
        /// </summary>
        public string identificador {
            get {
                return numero_identificacion == null ? numero_identificacion : numero_identificacion + " (" + tipo_identificacion + ") | " +  nombre;
            }
        }

    }
}
