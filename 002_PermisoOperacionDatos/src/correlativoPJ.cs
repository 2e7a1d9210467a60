namespace PermisoOperacionDatos
{
    public partial class correlativoPJ
    {
        /// <summary>
        /// Only codigo exists on this type. Correlativos takes each number for this table from
        /// last_insert_rowid() after its insert rather than from rows.
        /// </summary>
        public long codigo { get; set; }
    }
}
