/*
 * Copies data between objects by reflection. Mapper fills a new instance of another type from
 * same-named public properties. DeepCopy clones an object graph field by field through the
 * recursive CopyObject, sharing one identity-keyed dictionary that maps each original to its copy.
 * Instances are made with Activator.CreateInstance, so copied types need a public parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Evtavo.Platform.Global
{
    public class CarryingLoadList
    {
        public List<carryingLoadList> carryingLoadList { get; set; } = new List<carryingLoadList>();
    }

    public class carryingLoadList
    {
        public int id { get; set; }
        public string model { get; set; }

        public string modelId { get; set; }

        public int carryingLoad { get; set; }
    }

    public static class ClassManager
    {
        /// <summary>
        /// 类属性映射
        /// </summary>
        public static D Mapper<D, S>(S s)
        {
            D d = Activator.CreateInstance<D>();
            Type stype = s.GetType();
            Type dtype = typeof(D);
            foreach (var sItem in stype.GetProperties())
            {
                foreach (var dItem in dtype.GetProperties())
                {
                    // Names are compared case-sensitively and types are not compared, so a
                    // same-named property of another type makes SetValue throw. A null source
                    // value is skipped and the destination keeps its default.
                    if (dItem.Name == sItem.Name && sItem.GetValue(s) != null)
                    {
                        dItem.SetValue(d, sItem.GetValue(s));
                        break;
                    }
                }
            }
            return d;
        }

        /// <summary>
        /// 拷贝类
        /// </summary>
        public static T DeepCopy<T>(T obj)
        {
            // A null obj throws at GetType, since the null check comes after the string test.
            if (obj is string || obj.GetType().IsValueType) return obj;
            return (T)CopyObject(obj, new Dictionary<object, object>(new RefComparer()));
        }

        private static object CopyObject(object obj, Dictionary<object, object> copies)
        {
            if (obj is string || obj.GetType().IsValueType) return obj;
            object existing;
            // Returning the copy already made for this reference keeps cycles from recursing
            // forever, and keeps an object shared by two owners shared in the copy too.
            if (copies.TryGetValue(obj, out existing)) return existing;
            Array array = obj as Array;
            if (array != null)
            {
                // Clone gives a shallow copy with the same rank, lengths and lower bounds. It is
                // registered before its elements are filled so that elements pointing back to this
                // array find it.
                Array arrayCopy = (Array)array.Clone();
                copies[obj] = arrayCopy;
                int[] index = new int[array.Rank];
                for (int i = 0; i < array.Length; i++)
                {
                    // Turns the flat position i into one index per dimension, last dimension
                    // fastest. For a 2x3 array with zero bounds, i=4 gives index[1]=4%3=1 and
                    // rest=1, then index[0]=1%2=1, so the element is [1,1].
                    int rest = i;
                    for (int d = array.Rank - 1; d >= 0; d--)
                    {
                        int len = array.GetLength(d);
                        index[d] = array.GetLowerBound(d) + rest % len;
                        rest /= len;
                    }
                    object item = array.GetValue(index);
                    if (item != null) arrayCopy.SetValue(CopyObject(item, copies), index);
                }
                return arrayCopy;
            }
            // The copy is registered before its fields are filled, so a field that refers back to
            // obj receives retval rather than starting another copy.
            object retval = Activator.CreateInstance(obj.GetType());
            copies[obj] = retval;
            // Only instance fields are copied. Each field is copied recursively, so referenced
            // objects are duplicated rather than shared; an object reached twice is copied once.
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic |
                BindingFlags.Instance);
            foreach (FieldInfo field in fields)
            {
                // A null field value makes CopyObject throw at GetType, and this catch leaves that
                // field at its default, so nulls come out as null. Any other failure, such as a
                // field type without a parameterless constructor, also leaves the default. Private
                // fields declared in base classes are not returned by GetFields on the derived
                // type.
                try { field.SetValue(retval, CopyObject(field.GetValue(obj), copies)); }
                catch { }
            }
            return retval;
        }

        /// <summary>
        /// Keys compare by reference identity and the identity hash, so two distinct objects that
        /// override Equals to be equal still get separate copies.
        /// </summary>
        private sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }
    }
}
