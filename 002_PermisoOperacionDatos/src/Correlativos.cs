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
                // A null key makes SQLite assign the next autoincrement value. The select in the
                // same command reads the key this insert got, so for example after three inserts it
                // is 3, and another caller's insert cannot come in between.
                return (objCtx.ExecuteStoreQuery<long>("insert into correlativoPJ values (null); select last_insert_rowid(); ").FirstOrDefault());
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
                return (objCtx.ExecuteStoreQuery<long>("insert into correlativoSP values (null); select last_insert_rowid(); ").FirstOrDefault());
            }

        }
    }
}
