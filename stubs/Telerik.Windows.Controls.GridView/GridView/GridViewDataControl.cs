// Stand-in for Telerik UI for WPF's GridViewDataControl: the grid behind RadGridView and RadTreeListView.
// Rows are built from the columns; sort, group and filter descriptors act on the items' view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    [ContentProperty(nameof(Columns))]
    [TemplatePart(Name = "PART_HeaderRow", Type = typeof(GridViewHeaderRow))]
    [TemplatePart(Name = "PART_FooterRow", Type = typeof(GridViewRowItem))]
    public class GridViewDataControl : DataControl
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(GridViewDataControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public static readonly DependencyProperty SelectionModeProperty = Register(nameof(SelectionMode), typeof(SelectionMode), SelectionMode.Single);
        public static readonly DependencyProperty SelectionUnitProperty = Register(nameof(SelectionUnit), typeof(GridViewSelectionUnit), GridViewSelectionUnit.FullRow);
        public static readonly DependencyProperty AutoGenerateColumnsProperty = Register(nameof(AutoGenerateColumns), typeof(bool), true);
        public static readonly DependencyProperty IsReadOnlyProperty = Register(nameof(IsReadOnly), typeof(bool), false);
        public static readonly DependencyProperty ShowColumnHeadersProperty = Register(nameof(ShowColumnHeaders), typeof(bool), true);
        public static readonly DependencyProperty ShowColumnFootersProperty = Register(nameof(ShowColumnFooters), typeof(bool), false);
        public static readonly DependencyProperty ShowGroupPanelProperty = Register(nameof(ShowGroupPanel), typeof(bool), true);
        public static readonly DependencyProperty ShowGroupFootersProperty = Register(nameof(ShowGroupFooters), typeof(bool), false);
        public static readonly DependencyProperty CanUserSelectProperty = Register(nameof(CanUserSelect), typeof(bool), true);
        public static readonly DependencyProperty CanUserSortColumnsProperty = Register(nameof(CanUserSortColumns), typeof(bool), true);
        public static readonly DependencyProperty CanUserInsertRowsProperty = Register(nameof(CanUserInsertRows), typeof(bool), true);
        public static readonly DependencyProperty CanUserDeleteRowsProperty = Register(nameof(CanUserDeleteRows), typeof(bool), true);
        public static readonly DependencyProperty CanUserFreezeColumnsProperty = Register(nameof(CanUserFreezeColumns), typeof(bool), true);
        public static readonly DependencyProperty CanUserReorderColumnsProperty = Register(nameof(CanUserReorderColumns), typeof(bool), true);
        public static readonly DependencyProperty CanUserResizeColumnsProperty = Register(nameof(CanUserResizeColumns), typeof(bool), true);
        public static readonly DependencyProperty CanUserResizeRowsProperty = Register(nameof(CanUserResizeRows), typeof(bool), false);
        public static readonly DependencyProperty ColumnWidthProperty = Register(nameof(ColumnWidth), typeof(GridViewLength), GridViewLength.Auto);
        public static readonly DependencyProperty RowHeightProperty = Register(nameof(RowHeight), typeof(double), double.NaN);
        public static readonly DependencyProperty FrozenColumnCountProperty = Register(nameof(FrozenColumnCount), typeof(int), 0);
        public static readonly DependencyProperty GridLinesVisibilityProperty = Register(nameof(GridLinesVisibility), typeof(GridLinesVisibility), GridLinesVisibility.Horizontal);
        public static readonly DependencyProperty NewRowPositionProperty = Register(nameof(NewRowPosition), typeof(GridViewNewRowPosition), GridViewNewRowPosition.None);
        public static readonly DependencyProperty RowIndicatorVisibilityProperty = Register(nameof(RowIndicatorVisibility), typeof(Visibility), Visibility.Visible);
        public static readonly DependencyProperty EnableRowVirtualizationProperty = Register(nameof(EnableRowVirtualization), typeof(bool), true);
        public static readonly DependencyProperty IsFilteringAllowedProperty = Register(nameof(IsFilteringAllowed), typeof(bool), true);
        public static readonly DependencyProperty AutoExpandGroupsProperty = Register(nameof(AutoExpandGroups), typeof(bool), false);
        public static readonly DependencyProperty GroupRenderModeProperty = Register(nameof(GroupRenderMode), typeof(GroupRenderMode), GroupRenderMode.Nested);
        public static readonly DependencyProperty RowDetailsTemplateProperty = Register(nameof(RowDetailsTemplate), typeof(DataTemplate), null);
        public static readonly DependencyProperty RowDetailsVisibilityModeProperty = Register(nameof(RowDetailsVisibilityMode), typeof(GridViewRowDetailsVisibilityMode), GridViewRowDetailsVisibilityMode.Collapsed);
        public static readonly DependencyProperty GroupFooterRowStyleProperty = Register(nameof(GroupFooterRowStyle), typeof(Style), null);
        public static readonly DependencyProperty IsLocalizationLanguageRespectedProperty = Register(nameof(IsLocalizationLanguageRespected), typeof(bool), true);

        private GridViewHeaderRow _headerRow;
        private GridViewRowItem _footerRow;
        private bool _layoutPending;
        private bool _footerPending;
        private bool _syncingSelection;

        static GridViewDataControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewDataControl), new FrameworkPropertyMetadata(typeof(GridViewDataControl)));
        }

        public GridViewDataControl()
        {
            Columns = new GridViewColumnCollection();
            Columns.CollectionChanged += OnColumnsChanged;
            ColumnGroups = new RadObservableCollection<GridViewColumnGroup>();
            GroupDescriptors = new GroupDescriptorCollection();
            GroupDescriptors.CollectionChanged += (sender, e) => ApplyGrouping();
            SortDescriptors = new SortDescriptorCollection();
            SortDescriptors.CollectionChanged += (sender, e) => ApplySorting();
            FilterDescriptors = new FilterDescriptorCollection();
            FilterDescriptors.CollectionChanged += (sender, e) => RefreshFilter();
            SelectedItems = new ObservableCollection<object>();
            ControlPanelItems = new ObservableCollection<ControlPanelItem>();
            SetValue(Grid.IsSharedSizeScopeProperty, true);
            GroupStyle.Add(CreateGroupStyle());
            ((INotifyCollectionChanged)Items).CollectionChanged += (sender, e) => ScheduleFooter();
        }

        /// <summary>
        /// The SelectionChangeEventArgs raised by this stub are always created empty. RadGridView
        /// fills AddedItems and RemovedItems with the items that entered and left the selection.
        /// </summary>
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<GridViewSortingEventArgs> Sorting;

        public event EventHandler<RowLoadedEventArgs> RowLoaded;

        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        public event EventHandler<GridViewElementExportingEventArgs> ElementExporting;

        public event EventHandler<ExcelMLStylesEventArgs> InitializingExcelMLStyles;

        public event EventHandler<FilterOperatorsLoadingEventArgs> FilterOperatorsLoading;

        public event EventHandler<GridViewDistinctValuesLoadingEventArgs> DistinctValuesLoading;

        /// <summary>
        /// This stub raises ColumnReordered with empty arguments after any deferred column layout
        /// change, including adding or removing columns and changing IsReadOnly, ShowColumnFooters
        /// or GridLinesVisibility. RadGridView raises it only when a column is moved, with
        /// arguments naming that column.
        /// </summary>
        public event EventHandler ColumnReordered;

        public GridViewColumnCollection Columns { get; }

        public RadObservableCollection<GridViewColumnGroup> ColumnGroups { get; }

        public GroupDescriptorCollection GroupDescriptors { get; }

        public SortDescriptorCollection SortDescriptors { get; }

        public FilterDescriptorCollection FilterDescriptors { get; }

        public ObservableCollection<object> SelectedItems { get; }

        public ObservableCollection<ControlPanelItem> ControlPanelItems { get; }

        /// <summary>
        /// The cell last clicked.
        /// </summary>
        public GridViewCell CurrentCell { get; internal set; }

        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        public SelectionMode SelectionMode { get { return (SelectionMode)GetValue(SelectionModeProperty); } set { SetValue(SelectionModeProperty, value); } }

        public GridViewSelectionUnit SelectionUnit { get { return (GridViewSelectionUnit)GetValue(SelectionUnitProperty); } set { SetValue(SelectionUnitProperty, value); } }

        public bool AutoGenerateColumns { get { return (bool)GetValue(AutoGenerateColumnsProperty); } set { SetValue(AutoGenerateColumnsProperty, value); } }

        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }

        public bool ShowColumnHeaders { get { return (bool)GetValue(ShowColumnHeadersProperty); } set { SetValue(ShowColumnHeadersProperty, value); } }

        public bool ShowColumnFooters { get { return (bool)GetValue(ShowColumnFootersProperty); } set { SetValue(ShowColumnFootersProperty, value); } }

        public bool ShowGroupPanel { get { return (bool)GetValue(ShowGroupPanelProperty); } set { SetValue(ShowGroupPanelProperty, value); } }

        public bool ShowGroupFooters { get { return (bool)GetValue(ShowGroupFootersProperty); } set { SetValue(ShowGroupFootersProperty, value); } }

        public bool CanUserSelect { get { return (bool)GetValue(CanUserSelectProperty); } set { SetValue(CanUserSelectProperty, value); } }

        public bool CanUserSortColumns { get { return (bool)GetValue(CanUserSortColumnsProperty); } set { SetValue(CanUserSortColumnsProperty, value); } }

        public bool CanUserInsertRows { get { return (bool)GetValue(CanUserInsertRowsProperty); } set { SetValue(CanUserInsertRowsProperty, value); } }

        public bool CanUserDeleteRows { get { return (bool)GetValue(CanUserDeleteRowsProperty); } set { SetValue(CanUserDeleteRowsProperty, value); } }

        public bool CanUserFreezeColumns { get { return (bool)GetValue(CanUserFreezeColumnsProperty); } set { SetValue(CanUserFreezeColumnsProperty, value); } }

        public bool CanUserReorderColumns { get { return (bool)GetValue(CanUserReorderColumnsProperty); } set { SetValue(CanUserReorderColumnsProperty, value); } }

        public bool CanUserResizeColumns { get { return (bool)GetValue(CanUserResizeColumnsProperty); } set { SetValue(CanUserResizeColumnsProperty, value); } }

        public bool CanUserResizeRows { get { return (bool)GetValue(CanUserResizeRowsProperty); } set { SetValue(CanUserResizeRowsProperty, value); } }

        public GridViewLength ColumnWidth { get { return (GridViewLength)GetValue(ColumnWidthProperty); } set { SetValue(ColumnWidthProperty, value); } }

        public double RowHeight { get { return (double)GetValue(RowHeightProperty); } set { SetValue(RowHeightProperty, value); } }

        public int FrozenColumnCount { get { return (int)GetValue(FrozenColumnCountProperty); } set { SetValue(FrozenColumnCountProperty, value); } }

        public GridLinesVisibility GridLinesVisibility { get { return (GridLinesVisibility)GetValue(GridLinesVisibilityProperty); } set { SetValue(GridLinesVisibilityProperty, value); } }

        public GridViewNewRowPosition NewRowPosition { get { return (GridViewNewRowPosition)GetValue(NewRowPositionProperty); } set { SetValue(NewRowPositionProperty, value); } }

        public Visibility RowIndicatorVisibility { get { return (Visibility)GetValue(RowIndicatorVisibilityProperty); } set { SetValue(RowIndicatorVisibilityProperty, value); } }

        public bool EnableRowVirtualization { get { return (bool)GetValue(EnableRowVirtualizationProperty); } set { SetValue(EnableRowVirtualizationProperty, value); } }

        public bool IsFilteringAllowed { get { return (bool)GetValue(IsFilteringAllowedProperty); } set { SetValue(IsFilteringAllowedProperty, value); } }

        public bool AutoExpandGroups { get { return (bool)GetValue(AutoExpandGroupsProperty); } set { SetValue(AutoExpandGroupsProperty, value); } }

        public GroupRenderMode GroupRenderMode { get { return (GroupRenderMode)GetValue(GroupRenderModeProperty); } set { SetValue(GroupRenderModeProperty, value); } }

        public DataTemplate RowDetailsTemplate { get { return (DataTemplate)GetValue(RowDetailsTemplateProperty); } set { SetValue(RowDetailsTemplateProperty, value); } }

        public GridViewRowDetailsVisibilityMode RowDetailsVisibilityMode { get { return (GridViewRowDetailsVisibilityMode)GetValue(RowDetailsVisibilityModeProperty); } set { SetValue(RowDetailsVisibilityModeProperty, value); } }

        public Style GroupFooterRowStyle { get { return (Style)GetValue(GroupFooterRowStyleProperty); } set { SetValue(GroupFooterRowStyleProperty, value); } }

        public bool IsLocalizationLanguageRespected { get { return (bool)GetValue(IsLocalizationLanguageRespectedProperty); } set { SetValue(IsLocalizationLanguageRespectedProperty, value); } }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                IEnumerator baseChildren = base.LogicalChildren;
                while (baseChildren != null && baseChildren.MoveNext())
                {
                    children.Add(baseChildren.Current);
                }

                children.AddRange(Columns);
                return children.GetEnumerator();
            }
        }

        /// <summary>
        /// The results of every column's aggregate functions over the shown items.
        /// </summary>
        public IEnumerable<AggregateResult> AggregateResults
        {
            get
            {
                List<object> items = Items.Cast<object>().ToList();
                return Columns.SelectMany(column => column.AggregateFunctions.Cast<AggregateFunction>().Select(function =>
                    new AggregateResult(function.Name, function.Calculate(string.IsNullOrEmpty(function.SourceField) ? items.Select(column.GetCellValue).ToList() : items)))).ToList();
            }
        }

        /// <summary>
        /// Recomputes the columns' aggregate functions shown in the footer line.
        /// </summary>
        public void CalculateAggregates()
        {
            RebuildFooter();
        }

        /// <summary>
        /// Adds a new item to the bound list (the one the AddingNewDataItem handler gives, else a new one when its
        /// item type can be created) and reports it as inserted.
        /// </summary>
        public void BeginInsert()
        {
            var adding = new GridViewAddingNewEventArgs();
            AddingNewDataItem?.Invoke(this, adding);
            var list = ItemsSource as IList;
            if (adding.Cancel || list == null || list.IsReadOnly || list.IsFixedSize)
            {
                return;
            }

            Type itemType = list.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault();
            if (adding.NewObject == null && (itemType == null || itemType.IsAbstract || itemType.GetConstructor(Type.EmptyTypes) == null))
            {
                return;
            }

            object newItem = adding.NewObject ?? Activator.CreateInstance(itemType);
            list.Add(newItem);
            if (!(list is INotifyCollectionChanged))
            {
                Items.Refresh();
            }

            RowEditEnded?.Invoke(this, new GridViewRowEditEndedEventArgs(newItem, GridViewEditOperationType.Insert));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _headerRow = GetTemplateChild("PART_HeaderRow") as GridViewHeaderRow;
            _footerRow = GetTemplateChild("PART_FooterRow") as GridViewRowItem;
            RebuildLines();
        }

        internal IEnumerable<GridViewColumn> ShownColumns()
        {
            return Columns
                .Select((column, index) => new { column, index })
                .Where(entry => entry.column.IsShown)
                .OrderBy(entry => entry.column.DisplayIndex < 0 ? int.MaxValue : entry.column.DisplayIndex)
                .ThenBy(entry => entry.index)
                .Select(entry => entry.column);
        }

        internal void OnColumnLayoutChanged()
        {
            if (_layoutPending)
            {
                return;
            }

            _layoutPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                _layoutPending = false;
                RebuildLines();
                ColumnReordered?.Invoke(this, EventArgs.Empty);
            }));
        }

        internal void RefreshFilter()
        {
            if (FilterDescriptors.NotificationsSuspended || !Items.CanFilter)
            {
                return;
            }

            bool filtered = FilterDescriptors.Count > 0 || Columns.Any(column => column.ColumnFilterDescriptor.IsActive);
            if (!filtered)
            {
                if (Items.Filter != null)
                {
                    Items.Filter = null;
                }

                return;
            }

            if (Items.Filter == null)
            {
                Items.Filter = PassesFilters;
            }
            else
            {
                Items.Refresh();
            }
        }

        internal void SortByColumn(GridViewColumn column)
        {
            if (!CanUserSortColumns || !column.IsSortable || !column.CanUserSort || column is GridViewSelectColumn)
            {
                return;
            }

            // The Sorting arguments are ignored once the handlers return, so a handler cannot
            // cancel the sort or change the new state, as it can in RadGridView. Each click also
            // clears every other column's sort, whereas RadGridView keeps them and adds a further
            // sort when Shift is held.
            Sorting?.Invoke(this, new GridViewSortingEventArgs(column));
            SortingState next = column.SortingState == SortingState.None ? SortingState.Ascending
                : column.SortingState == SortingState.Ascending ? SortingState.Descending : SortingState.None;
            SortDescriptors.SuspendNotifications();
            SortDescriptors.Clear();
            if (next != SortingState.None && !string.IsNullOrEmpty(column.GetMemberPath()))
            {
                SortDescriptors.Add(new SortDescriptor
                {
                    Member = column.GetMemberPath(),
                    SortDirection = next == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending
                });
            }

            SortDescriptors.ResumeNotifications();
            foreach (GridViewColumn other in Columns)
            {
                other.SortingState = ReferenceEquals(other, column) ? next : SortingState.None;
            }
        }

        internal void OnRowClicked(GridViewRow row, ModifierKeys modifiers)
        {
            if (!CanUserSelect || row.Item == null)
            {
                return;
            }

            // In Extended mode, Shift toggles the clicked row here just as Control does. In
            // RadGridView and WPF, Shift selects the whole range of rows from the anchor to the
            // clicked row.
            bool toggle = SelectionMode == SelectionMode.Multiple || (SelectionMode == SelectionMode.Extended && (modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0);
            if (toggle)
            {
                if (SelectedItems.Contains(row.Item))
                {
                    SelectedItems.Remove(row.Item);
                }
                else
                {
                    SelectedItems.Add(row.Item);
                }
            }
            else
            {
                SelectedItems.Clear();
                SelectedItems.Add(row.Item);
            }

            OnSelectedItemsChanged(SelectedItems.Contains(row.Item) ? row.Item : SelectedItems.LastOrDefault());
        }

        internal void OnRowSelectionToggled(GridViewRow row, bool isSelected)
        {
            if (row.Item == null)
            {
                return;
            }

            if (isSelected && !SelectedItems.Contains(row.Item))
            {
                if (SelectionMode == SelectionMode.Single)
                {
                    SelectedItems.Clear();
                }

                SelectedItems.Add(row.Item);
            }
            else if (!isSelected)
            {
                SelectedItems.Remove(row.Item);
            }

            OnSelectedItemsChanged(isSelected ? row.Item : SelectedItems.LastOrDefault());
        }

        internal void OnRowEditEnded(object item)
        {
            RowEditEnded?.Invoke(this, new GridViewRowEditEndedEventArgs(item, GridViewEditOperationType.Edit));
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is GridViewRow;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            if (element is GridViewRow row)
            {
                if (!double.IsNaN(RowHeight))
                {
                    row.Height = RowHeight;
                }

                row.Prepare(this, item);
                RowLoaded?.Invoke(this, new RowLoadedEventArgs(row));
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            if (AutoGenerateColumns && Columns.Count == 0 && newValue != null)
            {
                GenerateColumns(newValue);
            }

            ApplySorting();
            ApplyGrouping();
            RefreshFilter();
        }

        private void ScheduleFooter()
        {
            if (_footerPending || _footerRow == null || !ShowColumnFooters)
            {
                return;
            }

            _footerPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                _footerPending = false;
                RebuildFooter();
            }));
        }

        private void RebuildFooter()
        {
            if (_footerRow == null || !ShowColumnFooters)
            {
                return;
            }

            _footerRow.DataControl = this;
            _footerRow.Layout(ShownColumns().ToList(), column =>
            {
                var cell = new GridViewFooterCell { Column = column, Content = column.Footer ?? AggregateContent(column), Padding = new Thickness(4, 2, 4, 2) };
                if (column.FooterCellStyle != null)
                {
                    cell.Style = column.FooterCellStyle;
                }

                return cell;
            });
        }

        /// <summary>
        /// The results of the column's aggregate functions over the shown items; null when it has none.
        /// </summary>
        private object AggregateContent(GridViewColumn column)
        {
            if (column.AggregateFunctions.Count == 0)
            {
                return null;
            }

            List<object> items = Items.Cast<object>().ToList();
            List<object> values = items.Select(column.GetCellValue).ToList();
            var panel = new StackPanel();
            foreach (AggregateFunction function in column.AggregateFunctions)
            {
                object result = function.Calculate(string.IsNullOrEmpty(function.SourceField) ? values : items);
                if (function.ResultTemplate != null)
                {
                    panel.Children.Add(new ContentPresenter { Content = result, ContentTemplate = function.ResultTemplate });
                }
                else
                {
                    // Every formattable result is shown with the fixed format N2, so an integer
                    // count of 3 shows as "3.00". RadGridView formats the result with the
                    // function's ResultFormatString and shows it unchanged when none is set.
                    string text = result is IFormattable formattable ? formattable.ToString("N2", System.Globalization.CultureInfo.CurrentCulture) : Convert.ToString(result, System.Globalization.CultureInfo.CurrentCulture);
                    panel.Children.Add(new TextBlock { Text = string.IsNullOrEmpty(function.Caption) ? text : function.Caption + " " + text, TextAlignment = column.TextAlignment });
                }
            }

            return panel;
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(GridViewDataControl), new PropertyMetadata(defaultValue, OnLookChanged));
        }

        private static void OnLookChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == GridLinesVisibilityProperty || e.Property == IsReadOnlyProperty || e.Property == ShowColumnFootersProperty)
            {
                ((GridViewDataControl)d).OnColumnLayoutChanged();
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (GridViewDataControl)d;
            if (grid._syncingSelection)
            {
                return;
            }

            grid.SelectedItems.Clear();
            if (e.NewValue != null)
            {
                grid.SelectedItems.Add(e.NewValue);
            }

            grid.OnSelectedItemsChanged(e.NewValue);
        }

        private static GroupStyle CreateGroupStyle()
        {
            var header = new FrameworkElementFactory(typeof(TextBlock));
            header.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            header.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            header.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 6, 4, 2));
            return new GroupStyle { HeaderTemplate = new DataTemplate { VisualTree = header } };
        }

        private void OnSelectedItemsChanged(object current)
        {
            _syncingSelection = true;
            try
            {
                SelectedItem = current;
            }
            finally
            {
                _syncingSelection = false;
            }

            for (int i = 0; i < Items.Count; i++)
            {
                if (ItemContainerGenerator.ContainerFromIndex(i) is GridViewRow row)
                {
                    row.SetSelectedFromGrid(SelectedItems.Contains(row.Item));
                }
            }

            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs());
        }

        private bool PassesFilters(object item)
        {
            return FilterDescriptors.SatisfiesAll(item) && Columns.All(column => column.ColumnFilterDescriptor.SatisfiesFilter(item));
        }

        private void ApplySorting()
        {
            if (!Items.CanSort)
            {
                return;
            }

            try
            {
                using (Items.DeferRefresh())
                {
                    Items.SortDescriptions.Clear();
                    foreach (SortDescriptor descriptor in SortDescriptors.Where(d => !string.IsNullOrEmpty(d.Member)))
                    {
                        Items.SortDescriptions.Add(new SortDescription(descriptor.Member, descriptor.SortDirection));
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // A member the view cannot compare leaves the items in their source order.
                Items.SortDescriptions.Clear();
            }
        }

        private void ApplyGrouping()
        {
            if (!Items.CanGroup)
            {
                return;
            }

            Items.GroupDescriptions.Clear();
            foreach (IGroupDescriptor descriptor in GroupDescriptors)
            {
                string member = descriptor is GroupDescriptor byMember ? byMember.Member
                    : descriptor is ColumnGroupDescriptor byColumn && byColumn.Column != null ? byColumn.Column.GetMemberPath() : null;
                if (!string.IsNullOrEmpty(member))
                {
                    Items.GroupDescriptions.Add(new PropertyGroupDescription(member));
                }
            }
        }

        private void GenerateColumns(IEnumerable source)
        {
            object first = source.Cast<object>().FirstOrDefault();
            if (first == null)
            {
                return;
            }

            foreach (PropertyInfo property in first.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                Columns.Add(new GridViewDataColumn
                {
                    Header = property.Name,
                    UniqueName = property.Name,
                    DataType = property.PropertyType,
                    DataMemberBinding = new Binding(property.Name)
                });
            }
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (GridViewColumn column in e.OldItems)
                {
                    column.DataControl = null;
                    RemoveLogicalChild(column);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (GridViewColumn column in Columns)
                {
                    column.DataControl = this;
                }
            }

            if (e.NewItems != null)
            {
                foreach (GridViewColumn column in e.NewItems)
                {
                    column.DataControl = this;
                    AddLogicalChild(column);
                    if (column.DisplayIndex < 0)
                    {
                        column.DisplayIndex = Columns.IndexOf(column);
                    }
                }
            }

            OnColumnLayoutChanged();
        }

        private void RebuildLines()
        {
            _headerRow?.Build(this);
            RebuildFooter();
            for (int i = 0; i < Items.Count; i++)
            {
                if (ItemContainerGenerator.ContainerFromIndex(i) is GridViewRow row)
                {
                    row.Build();
                }
            }
        }
    }
}
