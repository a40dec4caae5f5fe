using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Extensions
{
    /// <summary>
    /// Releasing callbacks that view models hold.
    /// </summary>
    public static class FuncExtensions
    {
        /// <summary>
        /// Releases what a callback's closures captured, so the objects they point at are no
        /// longer held through the callback, wherever else it is still referenced.
        /// </summary>
        public static void CleanupFunc<T>(this Func<T, Task> func)
        {
            if (func == null)
            {
                return;
            }

            foreach (Delegate item in func.GetInvocationList())
            {
                object target = item.Target;
                if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!field.FieldType.IsValueType)
                        {
                            field.SetValue(target, null);
                        }
                    }
                }
            }
        }
    }
}
