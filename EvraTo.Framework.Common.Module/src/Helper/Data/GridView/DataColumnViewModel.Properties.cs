/*
 * Describes one grid column as a view model that also carries an entity of type TEntity. It holds
 * resource keys for styles and templates, binding paths with their fallback, null and format
 * values, header and footer content, and sizing, tab stop, visibility, filtering and read-only
 * settings. Each public property in this part stores its value by passing a lambda that names the
 * property, together with its backing field by ref, to the inherited Set helper. Most settings are
 * nullable, so a value that was never given stays apart from false, zero or the first enum member.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.Helper.Data.GridView
{
    public partial class DataColumnViewModel<TEntity> : BaseViewModel, IDataColumn<TEntity>
    {
        #region Abstraction implementation

        /// <summary>
        /// Explicit implementation, so code that holds only the non-generic IDataColumn reads the
        /// same value as the class's own ID member; this member is reachable only through that
        /// interface type.
        /// </summary>
        string IDataColumn.ID
        {
            get { return this.ID; }
        }

        #endregion Abstraction implementation

        /// <summary>
        /// Only hands the navigation context to BaseViewModel; no column setting is assigned here,
        /// so every property must be set after construction.
        /// </summary>
        public DataColumnViewModel(INavigationContext context)
            : base(context)
        {
        }

        #region Properties
        /// <summary>
        /// Holds the TEntity value attached to this column, stored through the same Set call as
        /// every property below.
        /// </summary>
        public TEntity Entity
        {
            get { return _entity; }
            set { Set(() => Entity, ref _entity, value); }
        }
        /// <summary>
        /// Styles and templates are kept as resource key strings rather than Style or DataTemplate
        /// objects, so this view model holds no WPF resource instances; no key is looked up in this
        /// class.
        /// </summary>
        public string ColumnStyleStaticResourceKey
        {
            get
            {
                return _columnStyleStaticResourceKey;
            }
            set
            {
                Set(() => ColumnStyleStaticResourceKey, ref _columnStyleStaticResourceKey, value);
            }
        }
        public string CellStyleStaticResourceKey
        {
            get
            {
                return _cellStyleStaticResourceKey;
            }
            set
            {
                Set(() => CellStyleStaticResourceKey, ref _cellStyleStaticResourceKey, value);
            }
        }
        public string CellTemplateStaticResourceKey
        {
            get
            {
                return _cellTemplateStaticResourceKey;
            }
            set
            {
                Set(() => CellTemplateStaticResourceKey, ref _cellTemplateStaticResourceKey, value);
            }
        }
        public string CellEditTemplateStaticResourceKey
        {
            get
            {
                return _cellEditTemplateStaticResourceKey;
            }
            set
            {
                Set(() => CellEditTemplateStaticResourceKey, ref _cellEditTemplateStaticResourceKey, value);
            }
        }
        public string HeaderCellStyleStaticResourceKey
        {
            get
            {
                return _headerCellStyleStaticResourceKey;
            }
            set
            {
                Set(() => HeaderCellStyleStaticResourceKey, ref _headerCellStyleStaticResourceKey, value);
            }
        }
        public string HeaderTemplateStaticResourceKey
        {
            get
            {
                return _headerTemplateStaticResourceKey;
            }
            set
            {
                Set(() => HeaderTemplateStaticResourceKey, ref _headerTemplateStaticResourceKey, value);
            }
        }
        public string HeaderGroupTemplateStaticResourceKey
        {
            get
            {
                return _headerGroupTemplateStaticResourceKey;
            }
            set
            {
                Set(() => HeaderGroupTemplateStaticResourceKey, ref _headerGroupTemplateStaticResourceKey, value);
            }
        }
        public string FooterCellStyleStaticResourceKey
        {
            get
            {
                return _footerCellStyleStaticResourceKey;
            }
            set
            {
                Set(() => FooterCellStyleStaticResourceKey, ref _footerCellStyleStaticResourceKey, value);
            }
        }
        public string HeaderGroupStyleStaticResourceKey
        {
            get
            {
                return _headerGroupStyleStaticResourceKey;
            }
            set
            {
                Set(() => HeaderGroupStyleStaticResourceKey, ref _headerGroupStyleStaticResourceKey, value);
            }
        }
        /// <summary>
        /// Only the path text is kept, not a Binding object; the fallback value, target null value
        /// and string format declared at the end of this part are stored as separate properties
        /// next to it.
        /// </summary>
        public string DataMemberBindingPropertyPath
        {
            get
            {
                return _dataMemberBindingPropertyPath;
            }
            set
            {
                Set(() => DataMemberBindingPropertyPath, ref _dataMemberBindingPropertyPath, value);
            }
        }
        /// <summary>
        /// Kept apart from the bool? IsReadOnly below; the class stores both and applies neither,
        /// so which one takes precedence is left to the code that reads the column.
        /// </summary>
        public string IsReadOnlyBindingPropertyPath
        {
            get
            {
                return _isReadOnlyBindingPropertyPath;
            }
            set
            {
                Set(() => IsReadOnlyBindingPropertyPath, ref _isReadOnlyBindingPropertyPath, value);
            }
        }
        /// <summary>
        /// Typed as object so the header can be a plain string or any other content value; Footer
        /// and HeaderGroup follow the same pattern.
        /// </summary>
        public object Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }
        /// <summary>
        /// Nullable, so null is a third state beside true and false; an unset flag can be told
        /// apart from an explicit false. IsVisible and IsFilterable work the same way.
        /// </summary>
        public bool? IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }
        /// <summary>
        /// Nullable System.Windows.TextAlignment; null leaves the alignment unset rather than
        /// falling back to Left, the enum's zero value.
        /// </summary>
        public TextAlignment? TextAlignment
        {
            get
            {
                return _textAlignment;
            }
            set
            {
                Set(() => TextAlignment, ref _textAlignment, value);
            }
        }
        public object Footer
        {
            get
            {
                return _footer;
            }
            set
            {
                Set(() => Footer, ref _footer, value);
            }
        }
        public bool? IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }
        /// <summary>
        /// Nullable Telerik GridViewTabStop, so a column can leave its tab stop mode unset.
        /// </summary>
        public GridViewTabStop? TabStopMode
        {
            get
            {
                return _tabStopMode;
            }
            set
            {
                Set(() => TabStopMode, ref _tabStopMode, value);
            }
        }
        /// <summary>
        /// MinWidth and MaxWidth are plain nullable doubles, while Width below is a Telerik
        /// GridViewLength, which can also hold auto and star sizes; the class does not check that
        /// MinWidth stays at or below MaxWidth.
        /// </summary>
        public double? MinWidth
        {
            get
            {
                return _minWidth;
            }
            set
            {
                Set(() => MinWidth, ref _minWidth, value);
            }
        }
        public double? MaxWidth
        {
            get
            {
                return _maxWidth;
            }
            set
            {
                Set(() => MaxWidth, ref _maxWidth, value);
            }
        }
        public GridViewLength? Width
        {
            get
            {
                return _width;
            }
            set
            {
                Set(() => Width, ref _width, value);
            }
        }
        public bool? IsFilterable
        {
            get
            {
                return _isFilterable;
            }
            set
            {
                Set(() => IsFilterable, ref _isFilterable, value);
            }
        }
        public string HeaderGroupName
        {
            get
            {
                return _headerGroupName;
            }
            set
            {
                Set(() => HeaderGroupName, ref _headerGroupName, value);
            }
        }
        public object HeaderGroup
        {
            get
            {
                return _headerGroup;
            }
            set
            {
                Set(() => HeaderGroup, ref _headerGroup, value);
            }
        }
        /// <summary>
        /// Nullable System.Windows.TextWrapping for the header group text; null leaves the wrapping
        /// unset.
        /// </summary>
        public TextWrapping? HeaderGroupTextWrapping
        {
            get
            {
                return _headerGroupTextWrapping;
            }
            set
            {
                Set(() => HeaderGroupTextWrapping, ref _headerGroupTextWrapping, value);
            }
        }
        /// <summary>
        /// Typed as object because a fallback can be of any type; like the target null value and
        /// the string format below, it is only stored here next to DataMemberBindingPropertyPath.
        /// </summary>
        public object DataMemberBindingFallbackValue
        {
            get
            {
                return _dataMemberBindingFallbackValue;
            }
            set
            {
                Set(() => DataMemberBindingFallbackValue, ref _dataMemberBindingFallbackValue, value);
            }
        }
        public object DataMemberBindingTargetNullValue
        {
            get
            {
                return _dataMemberBindingTargetNullValue;
            }
            set
            {
                Set(() => DataMemberBindingTargetNullValue, ref _dataMemberBindingTargetNullValue, value);
            }
        }
        public string DataMemberBindingStringFormat
        {
            get
            {
                return _dataMemberBindingStringFormat;
            }
            set
            {
                Set(() => DataMemberBindingStringFormat, ref _dataMemberBindingStringFormat, value);
            }
        }

        #endregion Properties
        #region Cleanup
        #endregion Cleanup
    }
}
