// DapperExtensions stand-in: configuration, the SQLite dialect and the SQL generator over the class maps.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Dapper;
using DapperExtensions.Mapper;

namespace DapperExtensions
{
    /// <summary>
    /// Which mapper a type gets: a ClassMapper&lt;T&gt; found in the entity's own assembly or in the
    /// given assemblies, else the default mapper (AutoClassMapper&lt;&gt;).
    /// </summary>
    public class DapperExtensionsConfiguration
    {
        readonly ConcurrentDictionary<Type, IClassMapper> maps = new ConcurrentDictionary<Type, IClassMapper>();

        public DapperExtensionsConfiguration(Type defaultMapper, IList<Assembly> mappingAssemblies, Sql.ISqlDialect sqlDialect)
        {
            DefaultMapper = defaultMapper;
            MappingAssemblies = mappingAssemblies ?? new List<Assembly>();
            Dialect = sqlDialect;
        }

        public Type DefaultMapper { get; private set; }
        public IList<Assembly> MappingAssemblies { get; private set; }
        public Sql.ISqlDialect Dialect { get; private set; }

        public IClassMapper GetMap(Type entityType)
        {
            return maps.GetOrAdd(entityType, t =>
            {
                Type mapped = typeof(ClassMapper<>).MakeGenericType(t);
                Type mapperType = new[] { t.Assembly }.Concat(MappingAssemblies).SelectMany(SafeTypes)
                    .FirstOrDefault(m => !m.IsAbstract && m.GetGenericArguments().Length == 0 && m.BaseType == mapped)
                    ?? DefaultMapper.MakeGenericType(t);
                return (IClassMapper)Activator.CreateInstance(mapperType);
            });
        }

        static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
        }
    }
}

namespace DapperExtensions.Sql
{
    public interface ISqlDialect
    {
        string QuoteName(string name);
        string LastIdentitySql { get; }
    }

    public class SqliteDialect : ISqlDialect
    {
        public string QuoteName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public string LastIdentitySql => "SELECT last_insert_rowid()";
    }

    public interface ISqlGenerator
    {
        DapperExtensionsConfiguration Configuration { get; }
        IClassMapper GetMap(Type entityType);
        string Insert(IClassMapper map);
        string Update(IClassMapper map);
        string Select(IClassMapper map, IPredicate predicate, DynamicParameters parameters);
        string Count(IClassMapper map, IPredicate predicate, DynamicParameters parameters);
        string Delete(IClassMapper map, IPredicate predicate, DynamicParameters parameters);
        string KeyWhere(IClassMapper map);
    }

    /// <summary>Builds parameterised SQL from a class map; values always travel as parameters.</summary>
    public class SqlGeneratorImpl : ISqlGenerator
    {
        public SqlGeneratorImpl(DapperExtensionsConfiguration configuration)
        {
            Configuration = configuration;
        }

        public DapperExtensionsConfiguration Configuration { get; private set; }
        ISqlDialect Dialect => Configuration.Dialect;

        public IClassMapper GetMap(Type entityType)
        {
            return Configuration.GetMap(entityType);
        }

        static IEnumerable<PropertyMap> Columns(IClassMapper map)
        {
            return map.Properties.Where(p => !p.Ignored);
        }

        string Table(IClassMapper map)
        {
            return Dialect.QuoteName(map.TableName);
        }

        public string Insert(IClassMapper map)
        {
            var columns = Columns(map).Where(p => p.KeyType != KeyType.Identity).ToList();
            return "INSERT INTO " + Table(map) + " (" + string.Join(", ", columns.Select(p => Dialect.QuoteName(p.ColumnName)))
                + ") VALUES (" + string.Join(", ", columns.Select(p => "@" + p.Name)) + ")";
        }

        public string Update(IClassMapper map)
        {
            var columns = Columns(map).Where(p => p.KeyType == KeyType.NotAKey);
            return "UPDATE " + Table(map) + " SET " + string.Join(", ", columns.Select(p => Dialect.QuoteName(p.ColumnName) + " = @" + p.Name))
                + " WHERE " + KeyWhere(map);
        }

        public string KeyWhere(IClassMapper map)
        {
            var keys = map.Properties.Where(p => p.KeyType != KeyType.NotAKey).ToList();
            if (keys.Count == 0)
                throw new ArgumentException("At least one key column must be defined for " + map.EntityType.Name);
            return string.Join(" AND ", keys.Select(p => Dialect.QuoteName(p.ColumnName) + " = @" + p.Name));
        }

        public string Select(IClassMapper map, IPredicate predicate, DynamicParameters parameters)
        {
            return "SELECT " + string.Join(", ", Columns(map).Select(p => Dialect.QuoteName(p.ColumnName)))
                + " FROM " + Table(map) + Where(map, predicate, parameters);
        }

        public string Count(IClassMapper map, IPredicate predicate, DynamicParameters parameters)
        {
            return "SELECT COUNT(*) FROM " + Table(map) + Where(map, predicate, parameters);
        }

        public string Delete(IClassMapper map, IPredicate predicate, DynamicParameters parameters)
        {
            return "DELETE FROM " + Table(map) + Where(map, predicate, parameters);
        }

        string Where(IClassMapper map, IPredicate predicate, DynamicParameters parameters)
        {
            return predicate == null ? "" : " WHERE " + PredicateSql(map, predicate, parameters);
        }

        string PredicateSql(IClassMapper map, IPredicate predicate, DynamicParameters parameters)
        {
            if (predicate is IPredicateGroup group)
            {
                var parts = (group.Predicates ?? new List<IPredicate>()).Select(p => PredicateSql(map, p, parameters)).ToList();
                if (parts.Count == 0)
                    return "(1=1)";
                return "(" + string.Join(group.Operator == GroupOperator.And ? " AND " : " OR ", parts) + ")";
            }
            var field = (IFieldPredicate)predicate;
            var prop = map.Properties.FirstOrDefault(p => p.Name == field.PropertyName);
            string column = Dialect.QuoteName(prop != null ? prop.ColumnName : field.PropertyName);
            if (field.Value == null)
                return "(" + column + (field.Not ? " IS NOT NULL)" : " IS NULL)");
            if (field.Operator == Operator.Eq && field.Value is IEnumerable values && !(field.Value is string) && !(field.Value is byte[]))
            {
                var names = new List<string>();
                foreach (var value in values)
                    names.Add(AddParameter(parameters, value));
                if (names.Count == 0)
                    return field.Not ? "(1=1)" : "(1=0)";
                return "(" + column + (field.Not ? " NOT IN (" : " IN (") + string.Join(", ", names) + "))";
            }
            string name = AddParameter(parameters, field.Value);
            switch (field.Operator)
            {
                case Operator.Eq:
                    return "(" + column + (field.Not ? " <> " : " = ") + name + ")";
                case Operator.Like:
                    return "(" + column + (field.Not ? " NOT LIKE " : " LIKE ") + name + ")";
                default:
                    string op = field.Operator == Operator.Gt ? " > " : field.Operator == Operator.Ge ? " >= " : field.Operator == Operator.Lt ? " < " : " <= ";
                    return (field.Not ? "NOT " : "") + "(" + column + op + name + ")";
            }
        }

        static string AddParameter(DynamicParameters parameters, object value)
        {
            string name = "@p" + parameters.ParameterNames.Count();
            parameters.Add(name, value);
            return name;
        }
    }
}
