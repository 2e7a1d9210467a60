using PermisoOperacionDatos.General;
using PermisoOperacionNegocio.DTO;
using System.Collections.Generic;
using System.Linq;

namespace PermisoOperacionNegocio.BussinessObjects
{
    /// <summary>
    /// Esta clase lo que hace es obtener los paises, las regiones y las comunas
    /// </summary>
    public class LocalizacionBO
    {
        /// <summary>
        /// Este metodo lo que hace es obtener las Comunas
        /// </summary>
        /// <param name="id_region"></param>
        /// <returns>Las Comunas</returns>
        public static List<ComunaDTO> ObtenerComunas(long id_region)
        {
            // Maps the DAO fields str_descripcion and id_co onto the DTO; the result covers the
            // communes of id_region only.
            return LocalizacionDAO.ObtenerComunas(id_region).Select(C => new ComunaDTO { Descripcion = C.str_descripcion, IdComuna = C.id_co }).ToList();
        }

        /// <summary>
        /// Este metodo lo que hace es obtener las regiones
        /// </summary>
        /// <returns>las regiones</returns>
        public static List<RegionDTO> ObtenerRegiones()
        {
            return LocalizacionDAO.ObtenerRegiones().Select(R => new RegionDTO { Descripcion = R.str_descripcion, IdRegion = R.id_re }).ToList();
        }

        /// <summary>
        /// Este metodo lo que hace es obtener los paises
        /// </summary>
        /// <returns>los paises</returns>
        public static List<PaisDTO> ObtenerPaises()
        {
            // Countries come from differently named DAO columns (nombre, id) than regions and
            // communes.
            return LocalizacionDAO.ObtenerPaises().Select(P => new PaisDTO { Descripcion = P.nombre, IdPais = P.id }).ToList();
        }

        /// <summary>
        /// Este metodo lo que hace es obtener el id de la region deacuerdo al nombre de la comuna
        /// </summary>
        /// <param name="NombreComuna"></param>
        /// <returns></returns>
        public static long ObtenerIdRegionPorNombreComuna(string NombreComuna)
        {
            // The return value is passed straight through from the DAO, so what an unknown commune
            // name yields depends on that call.
            return LocalizacionDAO.ObtenerIdRegionPorNombreComuna(NombreComuna);
        }
    }
}
