using System.Data.Entity;

namespace ZalleLor.DAL
{
    /// <summary>
    /// One entity set over the shared context of UnitOfWork.
    /// </summary>
    public class GenericRepository<TEntity> where TEntity : class
    {
        internal SQLDBContext context;
        internal DbSet<TEntity> dbSet;

        public GenericRepository(SQLDBContext context)
        {
            this.context = context;
            this.dbSet = context.Set<TEntity>();
        }
    }
}
