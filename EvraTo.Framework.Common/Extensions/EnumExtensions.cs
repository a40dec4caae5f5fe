using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Extensions
{
    /// <summary>
    /// Helpers over enumeration types.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Every member of <typeparamref name="T"/>, ordered by value.
        /// </summary>
        public static IEnumerable<T> GetEnumTypes<T>()
            where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
