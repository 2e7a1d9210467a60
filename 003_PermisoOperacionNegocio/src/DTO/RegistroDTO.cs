/*
 * Holds one row of a list field: its id, owning field, values and a mandatory flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionNegocio.DTO
{
    public class RegistroDTO
    {
        
        public long id { get; set; }
        public long id_campo { get; set; }
        public List<ValorDTO> valores { get; set; }
        public bool obligatorio { get; set; }

        /// <summary>
        /// Returns the first value whose num_campo matches, or null; valores must not be null.
        /// </summary>
        public ValorDTO ObtenerValorColumna(long num_campo)
        {
            return valores.Where(v => v.num_campo.Equals(num_campo)).FirstOrDefault();
        }
    }
}
