// DapperExtensions stand-in: class maps (table name, mapped properties, keys) written from the 022 mappers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DapperExtensions.Mapper
{
    public enum KeyType
    {
        NotAKey,
        Identity,
        Guid,
        Assigned,
        ForeignKey
    }

    /// <summary>One mapped property: its column, whether it is ignored and what key it is.</summary>
    public class PropertyMap
    {
        public PropertyMap(PropertyInfo propertyInfo)
        {
            PropertyInfo = propertyInfo;
            Name = propertyInfo.Name;
            ColumnName = propertyInfo.Name;
        }

        public string Name { get; private set; }
        public string ColumnName { get; private set; }
        public PropertyInfo PropertyInfo { get; private set; }
        public KeyType KeyType { get; private set; }
        public bool Ignored { get; private set; }

        public PropertyMap Key(KeyType keyType)
        {
            KeyType = keyType;
            return this;
        }

        public PropertyMap Ignore()
        {
            Ignored = true;
            return this;
        }
    }

    public interface IClassMapper
    {
        string TableName { get; }
        Type EntityType { get; }
        IList<PropertyMap> Properties { get; }
    }

    public class ClassMapper<T> : IClassMapper where T : class
    {
        public ClassMapper()
        {
            Properties = new List<PropertyMap>();
            TableName = typeof(T).Name;
        }

        public string TableName { get; protected set; }
        public Type EntityType => typeof(T);
        public IList<PropertyMap> Properties { get; private set; }

        public virtual void Table(string tableName)
        {
            TableName = tableName;
        }

        protected PropertyMap Map(Expression<Func<T, object>> expression)
        {
            Expression body = expression.Body;
            if (body.NodeType == ExpressionType.Convert)
                body = ((UnaryExpression)body).Operand;
            var member = (MemberExpression)body;
            return Map(typeof(T).GetProperty(member.Member.Name));
        }

        protected PropertyMap Map(PropertyInfo propertyInfo)
        {
            var map = Properties.FirstOrDefault(p => p.Name == propertyInfo.Name);
            if (map == null)
            {
                map = new PropertyMap(propertyInfo);
                Properties.Add(map);
            }
            return map;
        }

        /// <summary>
        /// Maps every public property not mapped yet. Without a declared key, a property named id
        /// becomes the key (Identity for numbers, Guid for Guid). Properties of a type that is no
        /// column (collections, objects) are left out.
        /// </summary>
        protected virtual void AutoMap()
        {
            bool hasKey = Properties.Any(p => p.KeyType != KeyType.NotAKey);
            foreach (var pi in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (pi.GetIndexParameters().Length > 0 || !pi.CanRead || !pi.CanWrite || !IsColumnType(pi.PropertyType))
                    continue;
                if (Properties.Any(p => string.Equals(p.Name, pi.Name, StringComparison.OrdinalIgnoreCase)))
                    continue;
                var map = Map(pi);
                if (!hasKey && string.Equals(pi.Name, "id", StringComparison.OrdinalIgnoreCase))
                {
                    map.Key(pi.PropertyType == typeof(Guid) ? KeyType.Guid
                        : pi.PropertyType == typeof(int) || pi.PropertyType == typeof(long) ? KeyType.Identity : KeyType.Assigned);
                    hasKey = true;
                }
            }
        }

        static bool IsColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(byte[]);
        }
    }

    /// <summary>The map used for a type that has no mapper of its own: table named as the class.</summary>
    public class AutoClassMapper<T> : ClassMapper<T> where T : class
    {
        public AutoClassMapper()
        {
            AutoMap();
        }
    }
}
