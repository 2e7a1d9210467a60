using System.Data.Entity.Infrastructure;
using System.Linq;

namespace PermisoOperacionDatos
{
    /// <summary>
    /// Hands out sequential numbers by using SQLite autoincrement tables as counters.
    /// </summary>
    public class Correlativos
    {
        /// <summary>
        /// Each call inserts a row, so every call uses up a number even when the caller discards
        /// it.
        /// </summary>
        public static long CorrelativoPJ()
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                var objCtx = ((IObjectContextAdapter)ctx).ObjectContext;
                // A null key makes SQLite assign the next autoincrement value. The trailing select
                // gives ExecuteStoreQuery a row to read.
                objCtx.ExecuteStoreQuery<long>("insert into correlativoPJ values (null); select 0; ").FirstOrDefault();
                // Reads the counter SQLite keeps for this table. For example, after three inserts
                // seq is 3.
                return (objCtx.ExecuteStoreQuery<long>("select seq from sqlite_sequence where name = 'correlativoPJ'; ").FirstOrDefault());
            }
        }

        /// <summary>
        /// Same scheme as CorrelativoPJ, but uses its own table, so the two sequences never share
        /// numbers.
        /// </summary>
        public static long CorrelativoSP()
        {
            using (var ctx = new PermisoOperacionEntities())
            {
                var objCtx = ((IObjectContextAdapter)ctx).ObjectContext;
                objCtx.ExecuteStoreQuery<long>("insert into correlativoSP values (null); select 0; ").FirstOrDefault();
                return (objCtx.ExecuteStoreQuery<long>("select seq from sqlite_sequence where name = 'correlativoSP'; ").FirstOrDefault());
            }

        }
    }
}
