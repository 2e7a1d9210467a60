/*
 * Entity Framework context over the local SQLite database. The model comes from the csdl, ssdl and
 * msl resources embedded in a loaded assembly, not from code. Every instance builds its connection
 * from RootFolder.RootDataFolder, so every DAO here that creates a context opens the same file.
 * Each DbSet exposes one mapped table. Callers needing raw SQL (Correlativos, DatabaseUpdater)
 * reach the underlying ObjectContext through IObjectContextAdapter.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations;

namespace PermisoOperacionDatos
{
    public class PermisoOperacionEntities : DbContext
    {
        public PermisoOperacionEntities()
            : base(getConnectionString())
        { }

        private static string getConnectionString()
        {
            // RootDataFolder already ends in a separator, so the relative BD path joins to it
            // directly.
            var rootFolder = RootFolder.RootDataFolder;
            return @"metadata=res://*/PermisoOperacion.csdl|res://*/PermisoOperacion.ssdl|res://*/PermisoOperacion.msl;provider=System.Data.SQLite.EF6;provider connection string='data source=" + rootFolder + @"BD/PermisoOperacion.sqlite'";
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The mapping comes from the embedded metadata. Entity Framework calls this only when
            // it would build the model from code, which this context refuses.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<archivos> archivos { get; set; }
        public virtual DbSet<campo_documento> campo_documento { get; set; }
        public virtual DbSet<campos> campos { get; set; }
        public virtual DbSet<catalogo_archivos> catalogo_archivos { get; set; }
        public virtual DbSet<comuna_cl> comuna_cl { get; set; }
        public virtual DbSet<dominio> dominio { get; set; }
        public virtual DbSet<licencias_juegos> licencias_juegos { get; set; }
        public virtual DbSet<lista_encabezados> lista_encabezados { get; set; }
        public virtual DbSet<paises> paises { get; set; }
        public virtual DbSet<provincia_cl> provincia_cl { get; set; }
        public virtual DbSet<region_cl> region_cl { get; set; }
        public virtual DbSet<registro_lista> registro_lista { get; set; }
        public virtual DbSet<subtitulo_formulario> subtitulo_formulario { get; set; }
        public virtual DbSet<titulo_formulario> titulo_formulario { get; set; }
        public virtual DbSet<validaciones> validaciones { get; set; }
        public virtual DbSet<valores_lista> valores_lista { get; set; }
        public virtual DbSet<persona> persona { get; set; }
        public virtual DbSet<persona_nivel> persona_nivel { get; set; }
        public virtual DbSet<persona_check> persona_check { get; set; }
        public virtual DbSet<version> version { get; set; }
        public virtual DbSet<correlativoPJ> correlativoPJ { get; set; }
        public virtual DbSet<correlativoSP> correlativoSP { get; set; }
        public virtual DbSet<estado_formulario> estado_formulario { get; set; }
        public virtual DbSet<porcentaje> porcentaje { get; set; }
        public virtual DbSet<campos_persona> campos_persona { get; set; }
    }
}
