/*
 * Describes one grid column so that code can read it without knowing the row type. Every member
 * here is a getter, and INotifyPropertyChanged lets a bound grid pick up later changes.
 * IDataColumn<T> re-declares some of these members with setters.
 */
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView
{
    /// <summary>
    /// What the dynamic column helper reads to build one grid column, whatever the row type.
    /// </summary>
    public interface IDataColumn : INotifyPropertyChanged
    {
        /// <summary>
        /// This has no setter here or in IDataColumn&lt;T&gt;, so the ID cannot be changed through
        /// either interface.
        /// </summary>
        string ID { get; }

        string ColumnStyleStaticResourceKey { get; }

        string CellStyleStaticResourceKey { get; }

        string CellTemplateStaticResourceKey { get; }

        string CellEditTemplateStaticResourceKey { get; }

        string HeaderCellStyleStaticResourceKey { get; }

        string HeaderTemplateStaticResourceKey { get; }

        string HeaderGroupTemplateStaticResourceKey { get; }

        string FooterCellStyleStaticResourceKey { get; }

        string HeaderGroupStyleStaticResourceKey { get; }

        string DataMemberBindingPropertyPath { get; }

        string IsReadOnlyBindingPropertyPath { get; }

        /// <summary>
        /// This is typed object, so a reader must check the runtime type before treating it as text
        /// or as a view model.
        /// </summary>
        object Header { get; }

        bool? IsReadOnly { get; }

        TextAlignment? TextAlignment { get; }

        object Footer { get; }

        bool? IsVisible { get; }

        GridViewTabStop? TabStopMode { get; }

        double? MinWidth { get; }

        double? MaxWidth { get; }

        GridViewLength? Width { get; }

        bool? IsFilterable { get; }

        string HeaderGroupName { get; }

        object HeaderGroup { get; }

        object DataMemberBindingFallbackValue { get; }

        object DataMemberBindingTargetNullValue { get; }

        string DataMemberBindingStringFormat { get; }
    }
}
