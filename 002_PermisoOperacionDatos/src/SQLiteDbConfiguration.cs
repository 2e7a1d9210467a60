/*
 * Registers a provider factory resolver with Entity Framework. SQLite connections resolve to the
 * SQLite EF6 factory, entity connections to Entity Framework's own factory, and any other
 * connection falls through to the standard DbProviderFactories lookup.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace PermisoOperacionDatos
{
    /// <summary>
    /// Gives Entity Framework the SQLite provider factory, which the SQLite connection does not
    /// report by itself.
    /// </summary>
    public class SQLiteDbConfiguration : DbConfiguration
    {
        public SQLiteDbConfiguration()
        {
            SetProviderFactoryResolver(new SQLiteFactoryResolver());
        }

        private class SQLiteFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection) return System.Data.SQLite.EF6.SQLiteProviderFactory.Instance;
                if (connection is EntityConnection) return EntityProviderFactory.Instance;
                return DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
