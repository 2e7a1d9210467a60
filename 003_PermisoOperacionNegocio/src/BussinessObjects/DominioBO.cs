/*
 * Asks DominioDAO for the domain rows under a key and turns each into a DominioDTO, copying
 * num_key into key and id, value and filtro unchanged.
 */
using PermisoOperacionDatos.DAO;
using PermisoOperacionNegocio.DTO;
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionNegocio.BussinessObjects
{
    public class DominioBO
    {
        
        public static List<DominioDTO> ObtenerDominio(long num_key)
        {
            var retorno = DominioDAO.ObtenerDominio(num_key).Select(d => new DominioDTO { id= d.id, key  = d.num_key, value = d.value, filtro= d.filtro }).ToList();
            return retorno;
        }
    }
}
