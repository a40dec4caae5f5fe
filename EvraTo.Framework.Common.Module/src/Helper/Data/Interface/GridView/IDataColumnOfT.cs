using System.Windows;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView
{
    /// <summary>
    /// A grid column built for a known entity, with the settings its owner fills in.
    /// </summary>
    public interface IDataColumn<T> : IDataColumn, ICleanup
    {
        T Entity { get; set; }

        new string CellStyleStaticResourceKey { get; set; }

        new string HeaderTemplateStaticResourceKey { get; set; }

        new string DataMemberBindingPropertyPath { get; set; }

        new string DataMemberBindingStringFormat { get; set; }

        new object DataMemberBindingFallbackValue { get; set; }

        new object DataMemberBindingTargetNullValue { get; set; }

        new object Header { get; set; }

        new TextAlignment? TextAlignment { get; set; }
    }
}
