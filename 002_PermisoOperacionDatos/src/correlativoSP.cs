namespace PermisoOperacionDatos
{
    public partial class correlativoSP
    {
        /// <summary>
        /// Only codigo exists on this type. The counter value comes from last_insert_rowid().
        /// </summary>
        public long codigo { get; set; }
    }
}
