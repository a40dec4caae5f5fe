// Stand-in for Telerik UI for WPF's GridViewColumn: a grid column (header, footer, width, templates, filter state).
using System;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class GridViewColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = Register(nameof(Header), typeof(object), null);
        public static readonly DependencyProperty FooterProperty = Register(nameof(Footer), typeof(object), null);
        public static readonly DependencyProperty IsReadOnlyProperty = Register(nameof(IsReadOnly), typeof(bool), false);
        public static readonly DependencyProperty IsVisibleProperty = Register(nameof(IsVisible), typeof(bool), true);
        public static readonly DependencyProperty VisibilityProperty = Register(nameof(Visibility), typeof(Visibility), Visibility.Visible);
        public static readonly DependencyProperty WidthProperty = Register(nameof(Width), typeof(GridViewLength), GridViewLength.Auto);
        public static readonly DependencyProperty MinWidthProperty = Register(nameof(MinWidth), typeof(double), 20d);
        public static readonly DependencyProperty MaxWidthProperty = Register(nameof(MaxWidth), typeof(double), double.PositiveInfinity);
        public static readonly DependencyProperty TabStopModeProperty = Register(nameof(TabStopMode), typeof(GridViewTabStop), default(GridViewTabStop));
        public static readonly DependencyProperty TextAlignmentProperty = Register(nameof(TextAlignment), typeof(TextAlignment), TextAlignment.Left);
        public static readonly DependencyProperty HeaderTextAlignmentProperty = Register(nameof(HeaderTextAlignment), typeof(TextAlignment), TextAlignment.Left);
        public static readonly DependencyProperty TextWrappingProperty = Register(nameof(TextWrapping), typeof(TextWrapping), TextWrapping.NoWrap);
        public static readonly DependencyProperty TextTrimmingProperty = Register(nameof(TextTrimming), typeof(TextTrimming), TextTrimming.None);
        public static readonly DependencyProperty PaddingProperty = Register(nameof(Padding), typeof(Thickness), default(Thickness));
        public static readonly DependencyProperty IsFilterableProperty = Register(nameof(IsFilterable), typeof(bool), true);
        public static readonly DependencyProperty IsSortableProperty = Register(nameof(IsSortable), typeof(bool), true);
        public static readonly DependencyProperty IsReorderableProperty = Register(nameof(IsReorderable), typeof(bool), true);
        public static readonly DependencyProperty IsGroupableProperty = Register(nameof(IsGroupable), typeof(bool), true);
        public static readonly DependencyProperty UniqueNameProperty = Register(nameof(UniqueName), typeof(string), null);
        public static readonly DependencyProperty ColumnGroupNameProperty = Register(nameof(ColumnGroupName), typeof(string), null);
        public static readonly DependencyProperty SortMemberPathProperty = Register(nameof(SortMemberPath), typeof(string), null);
        public static readonly DependencyProperty SortingStateProperty = Register(nameof(SortingState), typeof(SortingState), SortingState.None);
        public static readonly DependencyProperty CellTemplateProperty = Register(nameof(CellTemplate), typeof(DataTemplate), null);
        public static readonly DependencyProperty CellEditTemplateProperty = Register(nameof(CellEditTemplate), typeof(DataTemplate), null);
        public static readonly DependencyProperty EditTemplateProperty = Register(nameof(EditTemplate), typeof(DataTemplate), null);
        public static readonly DependencyProperty HeaderCellTemplateProperty = Register(nameof(HeaderCellTemplate), typeof(DataTemplate), null);
        public static readonly DependencyProperty ToolTipTemplateProperty = Register(nameof(ToolTipTemplate), typeof(DataTemplate), null);
        public static readonly DependencyProperty CellStyleProperty = Register(nameof(CellStyle), typeof(Style), null);
        public static readonly DependencyProperty HeaderCellStyleProperty = Register(nameof(HeaderCellStyle), typeof(Style), null);
        public static readonly DependencyProperty FooterCellStyleProperty = Register(nameof(FooterCellStyle), typeof(Style), null);
        public static readonly DependencyProperty ShowColumnWhenGroupedProperty = Register(nameof(ShowColumnWhenGrouped), typeof(bool), true);
        public static readonly DependencyProperty ShowColumnWhenFilteredProperty = Register(nameof(ShowColumnWhenFiltered), typeof(bool), true);
        public static readonly DependencyProperty ShowDistinctFiltersProperty = Register(nameof(ShowDistinctFilters), typeof(bool), true);
        public static readonly DependencyProperty HideWhenDisabledProperty = Register(nameof(HideWhenDisabled), typeof(bool), false);
        public static readonly DependencyProperty CanUserSortProperty = Register(nameof(CanUserSort), typeof(bool), true);
        public static readonly DependencyProperty CopyToClipboardModeProperty = Register(nameof(CopyToClipboardMode), typeof(string), null);
        public static readonly DependencyProperty GroupFooterTextFormatProperty = Register(nameof(GroupFooterTextFormat), typeof(string), null);

        private int _displayIndex = -1;

        public GridViewColumn()
        {
            ColumnFilterDescriptor = new ColumnFilterDescriptor(this);
            AggregateFunctions = new AggregateFunctionCollection();
        }

        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }

        public object Footer { get { return GetValue(FooterProperty); } set { SetValue(FooterProperty, value); } }

        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }

        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }

        public Visibility Visibility { get { return (Visibility)GetValue(VisibilityProperty); } set { SetValue(VisibilityProperty, value); } }

        public GridViewLength Width { get { return (GridViewLength)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }

        public double MinWidth { get { return (double)GetValue(MinWidthProperty); } set { SetValue(MinWidthProperty, value); } }

        public double MaxWidth { get { return (double)GetValue(MaxWidthProperty); } set { SetValue(MaxWidthProperty, value); } }

        public GridViewTabStop TabStopMode { get { return (GridViewTabStop)GetValue(TabStopModeProperty); } set { SetValue(TabStopModeProperty, value); } }

        public TextAlignment TextAlignment { get { return (TextAlignment)GetValue(TextAlignmentProperty); } set { SetValue(TextAlignmentProperty, value); } }

        public TextAlignment HeaderTextAlignment { get { return (TextAlignment)GetValue(HeaderTextAlignmentProperty); } set { SetValue(HeaderTextAlignmentProperty, value); } }

        public TextWrapping TextWrapping { get { return (TextWrapping)GetValue(TextWrappingProperty); } set { SetValue(TextWrappingProperty, value); } }

        public TextTrimming TextTrimming { get { return (TextTrimming)GetValue(TextTrimmingProperty); } set { SetValue(TextTrimmingProperty, value); } }

        public Thickness Padding { get { return (Thickness)GetValue(PaddingProperty); } set { SetValue(PaddingProperty, value); } }

        public bool IsFilterable { get { return (bool)GetValue(IsFilterableProperty); } set { SetValue(IsFilterableProperty, value); } }

        public bool IsSortable { get { return (bool)GetValue(IsSortableProperty); } set { SetValue(IsSortableProperty, value); } }

        public bool IsReorderable { get { return (bool)GetValue(IsReorderableProperty); } set { SetValue(IsReorderableProperty, value); } }

        public bool IsGroupable { get { return (bool)GetValue(IsGroupableProperty); } set { SetValue(IsGroupableProperty, value); } }

        public string UniqueName { get { return (string)GetValue(UniqueNameProperty); } set { SetValue(UniqueNameProperty, value); } }

        public string ColumnGroupName { get { return (string)GetValue(ColumnGroupNameProperty); } set { SetValue(ColumnGroupNameProperty, value); } }

        public string SortMemberPath { get { return (string)GetValue(SortMemberPathProperty); } set { SetValue(SortMemberPathProperty, value); } }

        public SortingState SortingState { get { return (SortingState)GetValue(SortingStateProperty); } set { SetValue(SortingStateProperty, value); } }

        public DataTemplate CellTemplate { get { return (DataTemplate)GetValue(CellTemplateProperty); } set { SetValue(CellTemplateProperty, value); } }

        public DataTemplate CellEditTemplate { get { return (DataTemplate)GetValue(CellEditTemplateProperty); } set { SetValue(CellEditTemplateProperty, value); } }

        public DataTemplate EditTemplate { get { return (DataTemplate)GetValue(EditTemplateProperty); } set { SetValue(EditTemplateProperty, value); } }

        public DataTemplate HeaderCellTemplate { get { return (DataTemplate)GetValue(HeaderCellTemplateProperty); } set { SetValue(HeaderCellTemplateProperty, value); } }

        public DataTemplate ToolTipTemplate { get { return (DataTemplate)GetValue(ToolTipTemplateProperty); } set { SetValue(ToolTipTemplateProperty, value); } }

        public Style CellStyle { get { return (Style)GetValue(CellStyleProperty); } set { SetValue(CellStyleProperty, value); } }

        public Style HeaderCellStyle { get { return (Style)GetValue(HeaderCellStyleProperty); } set { SetValue(HeaderCellStyleProperty, value); } }

        public Style FooterCellStyle { get { return (Style)GetValue(FooterCellStyleProperty); } set { SetValue(FooterCellStyleProperty, value); } }

        public bool ShowColumnWhenGrouped { get { return (bool)GetValue(ShowColumnWhenGroupedProperty); } set { SetValue(ShowColumnWhenGroupedProperty, value); } }

        public bool ShowColumnWhenFiltered { get { return (bool)GetValue(ShowColumnWhenFilteredProperty); } set { SetValue(ShowColumnWhenFilteredProperty, value); } }

        public bool ShowDistinctFilters { get { return (bool)GetValue(ShowDistinctFiltersProperty); } set { SetValue(ShowDistinctFiltersProperty, value); } }

        public bool HideWhenDisabled { get { return (bool)GetValue(HideWhenDisabledProperty); } set { SetValue(HideWhenDisabledProperty, value); } }

        public bool CanUserSort { get { return (bool)GetValue(CanUserSortProperty); } set { SetValue(CanUserSortProperty, value); } }

        public string CopyToClipboardMode { get { return (string)GetValue(CopyToClipboardModeProperty); } set { SetValue(CopyToClipboardModeProperty, value); } }

        public string GroupFooterTextFormat { get { return (string)GetValue(GroupFooterTextFormatProperty); } set { SetValue(GroupFooterTextFormatProperty, value); } }

        public AggregateFunctionCollection AggregateFunctions { get; }

        /// <summary>
        /// The column's own filter (distinct values and a field filter); the grid applies it to its items.
        /// </summary>
        public ColumnFilterDescriptor ColumnFilterDescriptor { get; }

        /// <summary>
        /// The grid the column belongs to.
        /// </summary>
        public GridViewDataControl DataControl { get; internal set; }

        /// <summary>
        /// The column's position among the grid's columns as shown; set to its place in Columns when it is added.
        /// </summary>
        public int DisplayIndex
        {
            get
            {
                return _displayIndex;
            }

            set
            {
                _displayIndex = value;
                DataControl?.OnColumnLayoutChanged();
            }
        }

        internal bool IsShown
        {
            get { return IsVisible && Visibility == Visibility.Visible; }
        }

        /// <summary>
        /// Removes every filter set on the column.
        /// </summary>
        public void ClearFilters()
        {
            ColumnFilterDescriptor.Clear();
        }

        /// <summary>
        /// The member the column sorts and filters by.
        /// </summary>
        internal virtual string GetMemberPath()
        {
            return SortMemberPath ?? UniqueName;
        }

        /// <summary>
        /// The value the column shows for an item.
        /// </summary>
        internal virtual object GetCellValue(object item)
        {
            return PropertyPathReader.Read(item, GetMemberPath());
        }

        internal void OnFilterChanged()
        {
            DataControl?.RefreshFilter();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property != UniqueNameProperty && e.Property != ColumnGroupNameProperty && e.Property != SortingStateProperty)
            {
                DataControl?.OnColumnLayoutChanged();
            }
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(GridViewColumn), new PropertyMetadata(defaultValue));
        }
    }
}
