namespace PermisoOperacionDatos
{
    public partial class correlativoSP
    {
        /// <summary>
        /// Only codigo exists on this type. The counter value comes from sqlite_sequence.
        /// </summary>
        public long codigo { get; set; }
    }
}
