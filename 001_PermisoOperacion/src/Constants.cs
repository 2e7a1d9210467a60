namespace PermisoOperacion
{
    public static class Constants
    {
        /// <summary>
        /// Appended to the name of a required field.
        /// </summary>
        public const string REQUERIDO_SIMBOLO = " *";
    }
}
