// Stand-in for the DevExpress WPF dashboard's enum conversion between matching enums.
using System;

namespace DevExpress.DashboardWpf.Internal
{
    public static class EnumConversion
    {
        /// <summary>
        /// The member of TTo with the same name as value.
        /// </summary>
        public static TTo ToEnum<TFrom, TTo>(this TFrom value) where TFrom : struct where TTo : struct
        {
            return (TTo)Enum.Parse(typeof(TTo), value.ToString());
        }
    }
}
