namespace PermisoOperacionDatos
{
    public partial class correlativoPJ
    {
        /// <summary>
        /// Only codigo exists on this type. Correlativos reads sequence values for this table from
        /// sqlite_sequence rather than from rows.
        /// </summary>
        public long codigo { get; set; }
    }
}
