using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The description of a grid column that is made at run time (one per parameter, allowance, fuel and so on):
    /// its header and group, templates and styles by resource key, binding paths, size and value.
    /// </summary>
    public class GenericColumn : BaseViewModel
    {
        private string _identifier;
        private string _header;
        private string _headerToolTip;
        private string _headerStyle;
        private string _headerCellStyle;
        private System.Windows.TextWrapping _headerTextWrapping;
        private string _headerGroupName;
        private string _headerGroupText;
        private string _headerGroupTemplate;
        private System.Windows.TextWrapping _headerGroupNameWrapping;
        private string _contentTemplate;
        private string _contentEditTemplate;
        private string _cellStyle;
        private string _dataMemberBinding;
        private string _isReadOnlyBinding;
        private string _sortMemberPath;
        private string _filterMemberPath;
        private bool _isSortable;
        private bool _isFilterable;
        private int _width;
        private int _minWidth;
        private int _maxWidth;
        private System.Windows.TextAlignment _textAlignment;
        private object _value;
        private string _footerValue;
        private string _footerStyle;

        /// <summary>
        /// Creates a column without context.
        /// </summary>
        public GenericColumn()
        {
            _isSortable = true;
            _isFilterable = true;
            _headerTextWrapping = System.Windows.TextWrapping.NoWrap;
            _headerGroupNameWrapping = System.Windows.TextWrapping.NoWrap;
        }

        /// <summary>
        /// Creates a column in the navigation context of its view.
        /// </summary>
        public GenericColumn(INavigationContext navigationContext)
            : base(navigationContext)
        {
            _isSortable = true;
            _isFilterable = true;
            _headerTextWrapping = System.Windows.TextWrapping.NoWrap;
            _headerGroupNameWrapping = System.Windows.TextWrapping.NoWrap;
        }

        /// <summary>
        /// Gets or sets the identifier of the column (the key of its values).
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        /// <summary>
        /// Gets or sets the header text.
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        /// <summary>
        /// Gets or sets the tooltip of the header.
        /// </summary>
        public string HeaderToolTip
        {
            get { return _headerToolTip; }
            set { Set(() => HeaderToolTip, ref _headerToolTip, value); }
        }

        /// <summary>
        /// Gets or sets the key of the header's style resource.
        /// </summary>
        public string HeaderStyle
        {
            get { return _headerStyle; }
            set { Set(() => HeaderStyle, ref _headerStyle, value); }
        }

        /// <summary>
        /// Gets or sets the key of the header cell's style resource.
        /// </summary>
        public string HeaderCellStyle
        {
            get { return _headerCellStyle; }
            set { Set(() => HeaderCellStyle, ref _headerCellStyle, value); }
        }

        /// <summary>
        /// Gets or sets how the header text wraps.
        /// </summary>
        public System.Windows.TextWrapping HeaderTextWrapping
        {
            get { return _headerTextWrapping; }
            set { Set(() => HeaderTextWrapping, ref _headerTextWrapping, value); }
        }

        /// <summary>
        /// Gets or sets the name of the column group the column belongs to.
        /// </summary>
        public string HeaderGroupName
        {
            get { return _headerGroupName; }
            set { Set(() => HeaderGroupName, ref _headerGroupName, value); }
        }

        /// <summary>
        /// Gets or sets the header text of the column group.
        /// </summary>
        public string HeaderGroupText
        {
            get { return _headerGroupText; }
            set { Set(() => HeaderGroupText, ref _headerGroupText, value); }
        }

        /// <summary>
        /// Gets or sets the key of the column group header's template resource.
        /// </summary>
        public string HeaderGroupTemplate
        {
            get { return _headerGroupTemplate; }
            set { Set(() => HeaderGroupTemplate, ref _headerGroupTemplate, value); }
        }

        /// <summary>
        /// Gets or sets how the column group header wraps.
        /// </summary>
        public System.Windows.TextWrapping HeaderGroupNameWrapping
        {
            get { return _headerGroupNameWrapping; }
            set { Set(() => HeaderGroupNameWrapping, ref _headerGroupNameWrapping, value); }
        }

        /// <summary>
        /// Gets or sets the key of the cell template resource.
        /// </summary>
        public string ContentTemplate
        {
            get { return _contentTemplate; }
            set { Set(() => ContentTemplate, ref _contentTemplate, value); }
        }

        /// <summary>
        /// Gets or sets the key of the cell edit template resource.
        /// </summary>
        public string ContentEditTemplate
        {
            get { return _contentEditTemplate; }
            set { Set(() => ContentEditTemplate, ref _contentEditTemplate, value); }
        }

        /// <summary>
        /// Gets or sets the key of the cell style resource.
        /// </summary>
        public string CellStyle
        {
            get { return _cellStyle; }
            set { Set(() => CellStyle, ref _cellStyle, value); }
        }

        /// <summary>
        /// Gets or sets the binding path of the cell value.
        /// </summary>
        public string DataMemberBinding
        {
            get { return _dataMemberBinding; }
            set { Set(() => DataMemberBinding, ref _dataMemberBinding, value); }
        }

        /// <summary>
        /// Gets or sets the binding path that tells whether a cell is read-only.
        /// </summary>
        public string IsReadOnlyBinding
        {
            get { return _isReadOnlyBinding; }
            set { Set(() => IsReadOnlyBinding, ref _isReadOnlyBinding, value); }
        }

        /// <summary>
        /// Gets or sets the path the column sorts by.
        /// </summary>
        public string SortMemberPath
        {
            get { return _sortMemberPath; }
            set { Set(() => SortMemberPath, ref _sortMemberPath, value); }
        }

        /// <summary>
        /// Gets or sets the path the column filters by.
        /// </summary>
        public string FilterMemberPath
        {
            get { return _filterMemberPath; }
            set { Set(() => FilterMemberPath, ref _filterMemberPath, value); }
        }

        /// <summary>
        /// Gets or sets whether the column can be sorted.
        /// </summary>
        public bool IsSortable
        {
            get { return _isSortable; }
            set { Set(() => IsSortable, ref _isSortable, value); }
        }

        /// <summary>
        /// Gets or sets whether the column can be filtered.
        /// </summary>
        public bool IsFilterable
        {
            get { return _isFilterable; }
            set { Set(() => IsFilterable, ref _isFilterable, value); }
        }

        /// <summary>
        /// Gets or sets the width (0 for automatic).
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { Set(() => Width, ref _width, value); }
        }

        /// <summary>
        /// Gets or sets the minimum width.
        /// </summary>
        public int MinWidth
        {
            get { return _minWidth; }
            set { Set(() => MinWidth, ref _minWidth, value); }
        }

        /// <summary>
        /// Gets or sets the maximum width (0 for none).
        /// </summary>
        public int MaxWidth
        {
            get { return _maxWidth; }
            set { Set(() => MaxWidth, ref _maxWidth, value); }
        }

        /// <summary>
        /// Gets or sets the alignment of the cell text.
        /// </summary>
        public System.Windows.TextAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { Set(() => TextAlignment, ref _textAlignment, value); }
        }

        /// <summary>
        /// Gets or sets the value the column carries (for example a default or a total).
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { Set(() => Value, ref _value, value); }
        }

        /// <summary>
        /// Gets or sets the footer text.
        /// </summary>
        public string FooterValue
        {
            get { return _footerValue; }
            set { Set(() => FooterValue, ref _footerValue, value); }
        }

        /// <summary>
        /// Gets or sets the key of the footer's style resource.
        /// </summary>
        public string FooterStyle
        {
            get { return _footerStyle; }
            set { Set(() => FooterStyle, ref _footerStyle, value); }
        }
    }
}
