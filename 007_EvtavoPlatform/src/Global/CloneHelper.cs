/*
 * Builds, once for each TIn/TOut pair, a compiled delegate that creates a new TOut and fills each
 * writable TOut property from the TIn property of the same name. Trans just calls that cached
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
namespace Evtavo.Platform.Global
{
    /// <summary>
    /// 属性复制
    /// </summary>
    public static class CloneHelper
    {
        public static class  TransExpV2<TIn, TOut>
        {
            /// <summary>
            /// This is a static field of a generic class, so GetFunc runs once for each closed type
            /// pair, on first use.
            /// </summary>
            private static readonly Func<TIn, TOut> cache = GetFunc();

            private static Func<TIn, TOut> GetFunc()
            {
                ParameterExpression parameterExpression = Expression.Parameter(typeof(TIn), "p");
                List<MemberBinding> memberBindingList = new List<MemberBinding>();

                foreach (var item in typeof(TOut).GetProperties())
                {
                    if (!item.CanWrite)
                        continue;

                    // If TIn has no property with this name, GetProperty returns null and
                    // Expression.Property throws, so that type pair can never be used.
                    MemberExpression property = Expression.Property(parameterExpression, typeof(TIn).GetProperty(item.Name));
                    MemberBinding memberBinding = Expression.Bind(item, property);
                    memberBindingList.Add(memberBinding);
                }

                // Expression.New needs TOut to have a public parameterless constructor.
                MemberInitExpression memberInitExpression = Expression.MemberInit(Expression.New(typeof(TOut)), memberBindingList.ToArray());
                Expression<Func<TIn, TOut>> lambda = Expression.Lambda<Func<TIn, TOut>>(memberInitExpression, new ParameterExpression[] { parameterExpression });

                return lambda.Compile();
            }
            public static TOut Trans(TIn tIn)
            {
                return cache(tIn);
            }
        }
    }
}
