using System;

namespace PermisoOperacionDatos
{
    /// <summary>
    /// Base folder for the local data, with a trailing separator.
    /// </summary>
    public class RootFolder
    {
        /// <summary>
        /// Built under the user's documents folder, so each Windows user gets a separate database.
        /// </summary>
        public static String RootDataFolder = 
            Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"/" +
            "PermisoOperacionData" + @"/";
    }
}
