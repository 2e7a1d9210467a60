/*
 * Person record. The required fields are nombre and tipo_persona. Most other values are text,
 * including porcentaje, porcentaje_absoluto and fecha_nacimiento, so nothing here parses or checks
 * them. Yes/no style values such as es_controlador, tiene_pasaporte and es_pep are nullable longs.
 * The con_ fields repeat name, identification, passport, nationality, birth date, sex and
 * addresses as a separate group. persona_nivel holds the level rows that point back to this
 * person.
 */
namespace PermisoOperacionDatos
{
    using System;
    using System.Collections.Generic;
    
    public partial class persona
    {
        public persona()
        {
            // Starts empty so level rows can be added to a new persona without a null check.
            this.persona_nivel = new HashSet<persona_nivel>();
        }
    
        public long id { get; set; }
        public string nombre { get; set; }
        public long tipo_persona { get; set; }
        public string numero_identificacion { get; set; }
        public string tipo_identificacion { get; set; }
        public string porcentaje { get; set; }
        public string porcentaje_absoluto { get; set; }
        public string domicilio { get; set; }
        public Nullable<long> num_acciones_suscritas { get; set; }
        public Nullable<long> cap_suscrito_en_sociedad { get; set; }
        public Nullable<long> cap_pagado_en_sociedad_postulante { get; set; }
        public Nullable<long> es_controlador { get; set; }
        public string pais_nacionalidad { get; set; }
        public string pais_residencia { get; set; }
        public string fecha_nacimiento { get; set; }
        public string estado_civil { get; set; }
        public string profesión { get; set; }
        public string gerente_apoderado { get; set; }
        public string estado { get; set; }
        public string patrimonio { get; set; }
        public Nullable<long> tiene_pasaporte { get; set; }
        public string numero_pasaporte { get; set; }
        public Nullable<long> es_pep { get; set; }
        public string con_nombre_completo { get; set; }
        public string con_tipo_identificacion { get; set; }
        public string con_numero_identificacion { get; set; }
        public Nullable<long> con_tiene_pasaporte { get; set; }
        public string con_numero_pasaporte { get; set; }
        public string con_nacionalidad { get; set; }
        public string con_fecha_nacimiento { get; set; }
        public string con_sexo { get; set; }
        public string con_domicilio_residencial { get; set; }
        public string con_domicilio_comercial { get; set; }
        public string causa { get; set; }
    
        public virtual ICollection<persona_nivel> persona_nivel { get; set; }
    }
}
