// DapperExtensions stand-in: IDatabase/Database, the CRUD calls 013's DataAccessBase makes, run through Dapper.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using DapperExtensions.Mapper;
using DapperExtensions.Sql;

namespace DapperExtensions
{
    public interface IDatabase : IDisposable
    {
        IDbConnection Connection { get; }
        void RunInTransaction(Action action);
        T RunInTransaction<T>(Func<T> func);
        object Insert<T>(T entity) where T : class;
        void Insert<T>(IEnumerable<T> entities) where T : class;
        bool Update<T>(T entity) where T : class;
        bool Delete<T>(T entity) where T : class;
        bool Delete<T>(object predicate) where T : class;
        T Get<T>(object id) where T : class;
        IEnumerable<T> GetList<T>(object predicate = null) where T : class;
        int Count<T>(object predicate) where T : class;
    }

    /// <summary>
    /// One open connection. While RunInTransaction runs, every call on this database joins its
    /// transaction; a nested RunInTransaction joins the outer one.
    /// </summary>
    public class Database : IDatabase
    {
        readonly ISqlGenerator generator;
        IDbTransaction transaction;

        public Database(IDbConnection connection, ISqlGenerator sqlGenerator)
        {
            Connection = connection;
            generator = sqlGenerator;
            if (Connection.State != ConnectionState.Open)
                Connection.Open();
        }

        public IDbConnection Connection { get; private set; }

        public void RunInTransaction(Action action)
        {
            RunInTransaction<object>(() => { action(); return null; });
        }

        public T RunInTransaction<T>(Func<T> func)
        {
            // A nested call joins the outer transaction here and leaves commit or rollback to the
            // outer call, whereas DapperExtensions itself begins a fresh transaction on each
            // RunInTransaction.
            if (transaction != null)
                return func();
            transaction = Connection.BeginTransaction();
            try
            {
                T result = func();
                transaction.Commit();
                return result;
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                transaction.Dispose();
                transaction = null;
            }
        }

        /// <summary>Returns the key value (an identity key is read back and set on the entity).</summary>
        public object Insert<T>(T entity) where T : class
        {
            var map = generator.GetMap(typeof(T));
            foreach (var key in map.Properties.Where(p => p.KeyType == KeyType.Guid && (Guid)p.PropertyInfo.GetValue(entity) == Guid.Empty))
                key.PropertyInfo.SetValue(entity, Guid.NewGuid());
            var identity = map.Properties.FirstOrDefault(p => p.KeyType == KeyType.Identity);
            if (identity != null)
            {
                long id = Connection.ExecuteScalar<long>(generator.Insert(map) + "; " + generator.Configuration.Dialect.LastIdentitySql, entity, transaction);
                identity.PropertyInfo.SetValue(entity, Convert.ChangeType(id, Nullable.GetUnderlyingType(identity.PropertyInfo.PropertyType) ?? identity.PropertyInfo.PropertyType));
                return id;
            }
            Connection.Execute(generator.Insert(map), entity, transaction);
            var keys = map.Properties.Where(p => p.KeyType != KeyType.NotAKey).ToList();
            if (keys.Count == 1)
                return keys[0].PropertyInfo.GetValue(entity);
            return keys.ToDictionary(p => p.Name, p => p.PropertyInfo.GetValue(entity));
        }

        public void Insert<T>(IEnumerable<T> entities) where T : class
        {
            foreach (var entity in entities.ToList())
                Insert(entity);
        }

        public bool Update<T>(T entity) where T : class
        {
            return Connection.Execute(generator.Update(generator.GetMap(typeof(T))), entity, transaction) > 0;
        }

        public bool Delete<T>(T entity) where T : class
        {
            var map = generator.GetMap(typeof(T));
            return Connection.Execute("DELETE FROM " + generator.Configuration.Dialect.QuoteName(map.TableName) + " WHERE " + generator.KeyWhere(map), entity, transaction) > 0;
        }

        public bool Delete<T>(object predicate) where T : class
        {
            var parameters = new DynamicParameters();
            return Connection.Execute(generator.Delete(generator.GetMap(typeof(T)), (IPredicate)predicate, parameters), parameters, transaction) > 0;
        }

        public T Get<T>(object id) where T : class
        {
            var map = generator.GetMap(typeof(T));
            // Only the first key property is matched against id. DapperExtensions' Get, by
            // contrast, also accepts an object that holds every part of a composite key.
            var key = map.Properties.First(p => p.KeyType != KeyType.NotAKey);
            var predicate = new FieldPredicate<T> { PropertyName = key.Name, Operator = Operator.Eq, Value = id };
            return GetList<T>(predicate).SingleOrDefault();
        }

        public IEnumerable<T> GetList<T>(object predicate = null) where T : class
        {
            var parameters = new DynamicParameters();
            return Connection.Query<T>(generator.Select(generator.GetMap(typeof(T)), (IPredicate)predicate, parameters), parameters, transaction).ToList();
        }

        public int Count<T>(object predicate) where T : class
        {
            var parameters = new DynamicParameters();
            return Convert.ToInt32(Connection.ExecuteScalar(generator.Count(generator.GetMap(typeof(T)), (IPredicate)predicate, parameters), parameters, transaction));
        }

        public void Dispose()
        {
            if (transaction != null)
                transaction.Rollback();
            Connection.Dispose();
        }
    }
}
