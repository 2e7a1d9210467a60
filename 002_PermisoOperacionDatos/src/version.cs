namespace PermisoOperacionDatos
{
    public partial class version
    {
        public long id { get; set; }
        public string test_version { get; set; }
    }
}
