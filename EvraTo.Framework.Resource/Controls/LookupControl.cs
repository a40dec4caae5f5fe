/*
 * Lookup field that lists items in a VGridView placed into the PART_GridHost decorator of its
 * template, filters them by SearchText, and keeps SelectedItem, SelectedValue and DisplayText in
 * step. Items come from ItemsSource, or else from Source; a change to either, or to SearchText,
 * rebuilds the grid's ItemsSource through UpdateGridItems. The grid's SelectedItem is bound
 * two-way to the control's, so choosing a row sets SelectedItem, whose callback derives
 * DisplayText and SelectedValue. Setting SelectedValue goes the other way through SelectByValue,
 * and equality checks end the round trip. Grid settings are copied to the grid in ConfigureGrid
 * whenever the template is applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A lookup field: shows the chosen item, and drops down a grid of the items (with the given columns)
    /// that a typed search text narrows; the chosen row becomes SelectedItem and its SelectedValuePath member
    /// SelectedValue.
    /// </summary>
    [ContentProperty("Columns")]
    [TemplatePart(Name = GridHostPartName, Type = typeof(Decorator))]
    public class LookupControl : Control
    {
        static LookupControl()
        {
            // Uses the themed style keyed by this type; a template without a Decorator named
            // PART_GridHost gets no grid at all.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LookupControl), new FrameworkPropertyMetadata(typeof(LookupControl)));
        }

        /// <summary>
        /// ItemsSource and Source share OnItemsChanged, so a change to either one re-filters the
        /// grid and retries matching a pending SelectedValue.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable),
            typeof(LookupControl),
            new PropertyMetadata(default(IEnumerable), OnItemsChanged));

        /// <summary>
        /// Items looked up in.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source",
            typeof(IEnumerable),
            typeof(LookupControl),
            new PropertyMetadata(default(IEnumerable), OnItemsChanged));

        /// <summary>
        /// Items looked up in (alternative name, used when ItemsSource is not set).
        /// </summary>
        public IEnumerable Source
        {
            get { return (IEnumerable)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Binds two-way by default; its callback refreshes DisplayText, SelectedValue and the
        /// can-execute state of ClearCommand.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem",
            typeof(object),
            typeof(LookupControl),
            new FrameworkPropertyMetadata(default(object), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        /// <summary>
        /// The chosen item.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Binds two-way by default; setting it looks up the item whose SelectedValuePath member
        /// equals it, through SelectByValue, which does nothing while SelectedValuePath is empty.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue",
            typeof(object),
            typeof(LookupControl),
            new FrameworkPropertyMetadata(default(object), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedValueChanged));

        /// <summary>
        /// The chosen item's SelectedValuePath member.
        /// </summary>
        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        public static readonly DependencyProperty SelectedValuePathProperty = DependencyProperty.Register(
            "SelectedValuePath",
            typeof(string),
            typeof(LookupControl),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Member of an item that is its value.
        /// </summary>
        public string SelectedValuePath
        {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }

        /// <summary>
        /// Shares SelectedItem's callback, so changing the path refreshes the DisplayText of the
        /// current choice.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
            "DisplayMemberPath",
            typeof(string),
            typeof(LookupControl),
            new PropertyMetadata(default(string), OnSelectedItemChanged));

        /// <summary>
        /// Member of the chosen item shown in the box.
        /// </summary>
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        /// <summary>
        /// Also searched by Matches; it serves as the display text fallback when DisplayMemberPath
        /// is null, and it is preferred over DisplayMemberPath for the fallback grid column.
        /// </summary>
        public static readonly DependencyProperty GridDisplayMemberPathProperty = DependencyProperty.Register(
            "GridDisplayMemberPath",
            typeof(string),
            typeof(LookupControl),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Member shown in the grid when it has no columns.
        /// </summary>
        public string GridDisplayMemberPath
        {
            get { return (string)GetValue(GridDisplayMemberPathProperty); }
            set { SetValue(GridDisplayMemberPathProperty, value); }
        }

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Whether the choice can be changed.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public static readonly DependencyProperty IsClearableProperty = DependencyProperty.Register(
            "IsClearable",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether the choice can be cleared.
        /// </summary>
        public bool IsClearable
        {
            get { return (bool)GetValue(IsClearableProperty); }
            set { SetValue(IsClearableProperty, value); }
        }

        /// <summary>
        /// Read only in ConfigureGrid: with 2, only the first two columns taken from Columns,
        /// ColumnCollection and GridViewColumns, in that order, are added.
        /// </summary>
        public static readonly DependencyProperty NumberOfColumnsProperty = DependencyProperty.Register(
            "NumberOfColumns",
            typeof(int),
            typeof(LookupControl),
            new PropertyMetadata(0));

        /// <summary>
        /// Number of grid columns shown; 0 shows all.
        /// </summary>
        public int NumberOfColumns
        {
            get { return (int)GetValue(NumberOfColumnsProperty); }
            set { SetValue(NumberOfColumnsProperty, value); }
        }

        public static readonly DependencyProperty RestrictUserInputToLookupValuesProperty = DependencyProperty.Register(
            "RestrictUserInputToLookupValues",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether only listed items can be chosen.
        /// </summary>
        public bool RestrictUserInputToLookupValues
        {
            get { return (bool)GetValue(RestrictUserInputToLookupValuesProperty); }
            set { SetValue(RestrictUserInputToLookupValuesProperty, value); }
        }

        public static readonly DependencyProperty ShowDetailsOnLoadProperty = DependencyProperty.Register(
            "ShowDetailsOnLoad",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Opens the grid when the control loads.
        /// </summary>
        public bool ShowDetailsOnLoad
        {
            get { return (bool)GetValue(ShowDetailsOnLoadProperty); }
            set { SetValue(ShowDetailsOnLoadProperty, value); }
        }

        public static readonly DependencyProperty ShowSearchFieldProperty = DependencyProperty.Register(
            "ShowSearchField",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether a search text can be typed.
        /// </summary>
        public bool ShowSearchField
        {
            get { return (bool)GetValue(ShowSearchFieldProperty); }
            set { SetValue(ShowSearchFieldProperty, value); }
        }

        public static readonly DependencyProperty WaterMarkTextProperty = DependencyProperty.Register(
            "WaterMarkText",
            typeof(string),
            typeof(LookupControl),
            new PropertyMetadata("Search record"));

        /// <summary>
        /// Hint shown in the empty search field.
        /// </summary>
        public string WaterMarkText
        {
            get { return (string)GetValue(WaterMarkTextProperty); }
            set { SetValue(WaterMarkTextProperty, value); }
        }

        public static readonly DependencyProperty WaterMarkTextFontColorProperty = DependencyProperty.Register(
            "WaterMarkTextFontColor",
            typeof(Brush),
            typeof(LookupControl),
            new PropertyMetadata(Brushes.Gray));

        /// <summary>
        /// Colour of the hint.
        /// </summary>
        public Brush WaterMarkTextFontColor
        {
            get { return (Brush)GetValue(WaterMarkTextFontColorProperty); }
            set { SetValue(WaterMarkTextFontColorProperty, value); }
        }

        /// <summary>
        /// This property and the grid options below it have no change callbacks; ConfigureGrid
        /// copies their values to the grid when the template is applied.
        /// </summary>
        public static readonly DependencyProperty CanUserDeleteRowsProperty = DependencyProperty.Register(
            "CanUserDeleteRows",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Passed on to the grid.
        /// </summary>
        public bool CanUserDeleteRows
        {
            get { return (bool)GetValue(CanUserDeleteRowsProperty); }
            set { SetValue(CanUserDeleteRowsProperty, value); }
        }

        public static readonly DependencyProperty CanUserFreezeColumnsProperty = DependencyProperty.Register(
            "CanUserFreezeColumns",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Passed on to the grid.
        /// </summary>
        public bool CanUserFreezeColumns
        {
            get { return (bool)GetValue(CanUserFreezeColumnsProperty); }
            set { SetValue(CanUserFreezeColumnsProperty, value); }
        }

        public static readonly DependencyProperty CanUserInsertRowsProperty = DependencyProperty.Register(
            "CanUserInsertRows",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Passed on to the grid.
        /// </summary>
        public bool CanUserInsertRows
        {
            get { return (bool)GetValue(CanUserInsertRowsProperty); }
            set { SetValue(CanUserInsertRowsProperty, value); }
        }

        public static readonly DependencyProperty CanUserReorderColumnsProperty = DependencyProperty.Register(
            "CanUserReorderColumns",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Passed on to the grid.
        /// </summary>
        public bool CanUserReorderColumns
        {
            get { return (bool)GetValue(CanUserReorderColumnsProperty); }
            set { SetValue(CanUserReorderColumnsProperty, value); }
        }

        public static readonly DependencyProperty HeaderStyleProperty = DependencyProperty.Register(
            "HeaderStyle",
            typeof(Style),
            typeof(LookupControl),
            new PropertyMetadata(default(Style)));

        /// <summary>
        /// Style of the grid's column headers.
        /// </summary>
        public Style HeaderStyle
        {
            get { return (Style)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        public static readonly DependencyProperty NewRowPositionProperty = DependencyProperty.Register(
            "NewRowPosition",
            typeof(GridViewNewRowPosition),
            typeof(LookupControl),
            new PropertyMetadata(default(GridViewNewRowPosition)));

        /// <summary>
        /// Passed on to the grid.
        /// </summary>
        public GridViewNewRowPosition NewRowPosition
        {
            get { return (GridViewNewRowPosition)GetValue(NewRowPositionProperty); }
            set { SetValue(NewRowPositionProperty, value); }
        }

        public static readonly DependencyProperty RowMinHeightProperty = DependencyProperty.Register(
            "RowMinHeight",
            typeof(double),
            typeof(LookupControl),
            new PropertyMetadata(0d));

        /// <summary>
        /// Smallest height of a grid row.
        /// </summary>
        public double RowMinHeight
        {
            get { return (double)GetValue(RowMinHeightProperty); }
            set { SetValue(RowMinHeightProperty, value); }
        }

        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            "SelectionMode",
            typeof(SelectionMode),
            typeof(LookupControl),
            new PropertyMetadata(SelectionMode.Single));

        /// <summary>
        /// Passed on to the grid.
        /// </summary>
        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register(
            "ShowGroupPanel",
            typeof(bool),
            typeof(LookupControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Passed on to the grid.
        /// </summary>
        public bool ShowGroupPanel
        {
            get { return (bool)GetValue(ShowGroupPanelProperty); }
            set { SetValue(ShowGroupPanelProperty, value); }
        }

        /// <summary>
        /// Used only when the control has no grid yet at the time the template is applied; setting
        /// it afterwards does not replace the grid in use.
        /// </summary>
        public static readonly DependencyProperty GridViewProperty = DependencyProperty.Register(
            "GridView",
            typeof(VGridView),
            typeof(LookupControl),
            new PropertyMetadata(default(VGridView)));

        /// <summary>
        /// A grid given in XAML to list the items in, instead of a new one.
        /// </summary>
        public VGridView GridView
        {
            get { return (VGridView)GetValue(GridViewProperty); }
            set { SetValue(GridViewProperty, value); }
        }

        /// <summary>
        /// A non-blank search text filters the grid and opens the drop-down; blank text shows all
        /// items again.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            "SearchText",
            typeof(string),
            typeof(LookupControl),
            new PropertyMetadata(default(string), OnSearchTextChanged));

        /// <summary>
        /// Text the items are searched with.
        /// </summary>
        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.Register(
            "DisplayText",
            typeof(string),
            typeof(LookupControl),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Text shown for the chosen item.
        /// </summary>
        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        /// <summary>
        /// Binds two-way by default; a search text or ShowDetailsOnLoad opens it, and any change in
        /// the grid's selection closes it.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            "IsDropDownOpen",
            typeof(bool),
            typeof(LookupControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Whether the grid is dropped down.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public const string GridHostPartName = "PART_GridHost";

        /// <summary>
        /// The grid in use, kept across template changes so that it can move into the new host.
        /// </summary>
        private VGridView _grid;

        public LookupControl()
        {
            // Created per instance here, not as property defaults, so no two controls ever share
            // column or binding collections.
            Columns = new ObservableCollection<GridViewColumn>();
            ColumnCollection = new ObservableCollection<GridViewColumn>();
            GridViewColumns = new ObservableCollection<GridViewColumn>();
            ColumnDataSourceBoundCollection = new Collection<BindingBase>();
            SingleItemDisplayCollection = new Collection<BindingBase>();
            // Clearing sets SelectedItem to null, whose callback empties DisplayText and, when
            // SelectedValuePath is set, also clears SelectedValue.
            ClearCommand = new RelayCommand(() => SelectedItem = null, () => IsClearable && !IsReadOnly);
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Columns of the grid.
        /// </summary>
        public ObservableCollection<GridViewColumn> Columns { get; }

        /// <summary>
        /// More columns of the grid (alternative name).
        /// </summary>
        public ObservableCollection<GridViewColumn> ColumnCollection { get; }

        /// <summary>
        /// More columns of the grid (alternative name).
        /// </summary>
        public ObservableCollection<GridViewColumn> GridViewColumns { get; }

        /// <summary>
        /// Members, given as bindings, the search text is matched against besides the columns.
        /// </summary>
        public Collection<BindingBase> ColumnDataSourceBoundCollection { get; }

        /// <summary>
        /// Members, given as bindings, that together make the text shown for the chosen item.
        /// </summary>
        public Collection<BindingBase> SingleItemDisplayCollection { get; }

        /// <summary>
        /// Clears the choice.
        /// </summary>
        public RelayCommand ClearCommand { get; }

        /// <summary>
        /// The items looked up in: ItemsSource, else Source.
        /// </summary>
        public IEnumerable Items
        {
            // ItemsSource wins when both are set.
            get { return ItemsSource ?? Source; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild(GridHostPartName) is Decorator host)
            {
                // Keeps an existing grid, else takes the one given in GridView, else creates a new
                // one.
                _grid = _grid ?? GridView ?? new VGridView();
                ConfigureGrid(_grid);
                // A WPF element can have only one parent, so the grid is taken out of a previous
                // template's host before it goes into the new one.
                if (_grid.Parent is Decorator oldHost)
                {
                    oldHost.Child = null;
                }

                host.Child = _grid;
                // Fills the grid now, because item changes made before the template existed found
                // no grid.
                UpdateGridItems();
            }
        }

        /// <summary>
        /// Tells whether an item matches a search text: a column's value, a search binding's member or
        /// the display member holds it, ignoring case.
        /// </summary>
        public bool Matches(object item, string searchText)
        {
            // Blank search text matches every item.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return true;
            }

            // Trimmed, so a search of " ab " finds "Cabin" in any column value, search member,
            // DisplayMemberPath member or GridDisplayMemberPath member, ignoring case.
            string search = searchText.Trim();
            // Only bound columns give a value for the item, and among the search bindings only
            // plain Binding entries count, read by their path.
            IEnumerable<string> texts = AllColumns().OfType<GridViewBoundColumnBase>()
                .Select(column => Convert.ToString(column.GetValueForItem(item), CultureInfo.CurrentCulture))
                .Concat(ColumnDataSourceBoundCollection.OfType<Binding>().Select(binding => MemberPathReader.ReadText(item, binding.Path?.Path)))
                .Concat(new[] { MemberPathReader.ReadText(item, DisplayMemberPath), MemberPathReader.ReadText(item, GridDisplayMemberPath) });
            // A single text containing the search is enough for a match; null texts never match.
            return texts.Any(text => text != null && text.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private IEnumerable<GridViewColumn> AllColumns()
        {
            // This order decides which columns NumberOfColumns keeps.
            return Columns.Concat(ColumnCollection).Concat(GridViewColumns);
        }

        private void ConfigureGrid(VGridView grid)
        {
            grid.AutoGenerateColumns = false;
            // Columns are added only to an empty grid, so a reused grid, or a GridView given with
            // its own columns, keeps the columns it has.
            if (grid.Columns.Count == 0)
            {
                IEnumerable<GridViewColumn> columns = AllColumns();
                if (NumberOfColumns > 0)
                {
                    columns = columns.Take(NumberOfColumns);
                }

                foreach (GridViewColumn column in columns.ToList())
                {
                    grid.Columns.Add(column);
                }

                // With no columns at all, a single column shows GridDisplayMemberPath, or
                // DisplayMemberPath when that is null, and uses the path text as its header.
                if (grid.Columns.Count == 0 && !string.IsNullOrEmpty(GridDisplayMemberPath ?? DisplayMemberPath))
                {
                    grid.Columns.Add(new GridViewDataColumn { DataMemberBinding = new Binding(GridDisplayMemberPath ?? DisplayMemberPath), Header = GridDisplayMemberPath ?? DisplayMemberPath });
                }
            }

            // Rows are never edited in place; the grid only lists items and selects them.
            grid.IsReadOnly = true;
            grid.CanUserDeleteRows = CanUserDeleteRows;
            grid.CanUserFreezeColumns = CanUserFreezeColumns;
            grid.CanUserInsertRows = CanUserInsertRows;
            grid.CanUserReorderColumns = CanUserReorderColumns;
            grid.NewRowPosition = NewRowPosition;
            grid.SelectionMode = SelectionMode;
            grid.ShowGroupPanel = ShowGroupPanel;
            // Keeps the grid's own header style when none is given.
            grid.HeaderStyle = HeaderStyle ?? grid.HeaderStyle;
            grid.RowMinHeight = RowMinHeight;
            // Selecting a row writes SelectedItem, and setting SelectedItem from code selects the
            // matching row.
            grid.SetBinding(GridViewDataControl.SelectedItemProperty, new Binding(nameof(SelectedItem)) { Source = this, Mode = BindingMode.TwoWay });
            // Any selection change, including one made through the binding, closes the drop-down.
            grid.SelectionChanged += (sender, e) => IsDropDownOpen = false;
        }

        private void UpdateGridItems()
        {
            if (_grid == null)
            {
                return;
            }

            IEnumerable items = Items;
            // Unfiltered, the grid gets the items object itself, so changes to that collection
            // show directly; filtered, it gets a list copied at this moment, which is rebuilt only
            // when the items, SearchText or the template change.
            _grid.ItemsSource = items == null || string.IsNullOrWhiteSpace(SearchText)
                ? items
                : items.Cast<object>().Where(item => Matches(item, SearchText)).ToList();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // A read-only lookup never opens on load.
            if (ShowDetailsOnLoad && !IsReadOnly)
            {
                IsDropDownOpen = true;
            }
        }

        private string GetDisplayText(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            // With display bindings, the text of each path is joined by " - ": paths Code and Name
            // give "C01 - Captain"; only plain Binding entries count.
            if (SingleItemDisplayCollection.Count > 0)
            {
                return string.Join(" - ", SingleItemDisplayCollection.OfType<Binding>().Select(binding => MemberPathReader.ReadText(item, binding.Path?.Path)));
            }

            // Otherwise uses DisplayMemberPath, falling back to GridDisplayMemberPath when that is
            // null.
            return MemberPathReader.ReadText(item, DisplayMemberPath ?? GridDisplayMemberPath);
        }

        private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (LookupControl)d;
            control.UpdateGridItems();
            // A SelectedValue set before the items arrived is resolved to its item now.
            if (control.SelectedItem == null && control.SelectedValue != null)
            {
                control.SelectByValue(control.SelectedValue);
            }
        }

        private static void OnSearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (LookupControl)d;
            control.UpdateGridItems();
            // Only non-blank text opens the drop-down; clearing the text leaves IsDropDownOpen as
            // it is.
            if (!string.IsNullOrWhiteSpace((string)e.NewValue))
            {
                control.IsDropDownOpen = true;
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (LookupControl)d;
            control.DisplayText = control.GetDisplayText(control.SelectedItem);
            if (!string.IsNullOrEmpty(control.SelectedValuePath))
            {
                // The Equals check ends the round trip: when SelectByValue chose this item for a
                // value, the value read back equals SelectedValue and is not written again.
                object value = control.SelectedItem == null ? null : MemberPathReader.Read(control.SelectedItem, control.SelectedValuePath);
                if (!Equals(control.SelectedValue, value))
                {
                    control.SelectedValue = value;
                }
            }

            // Refreshes the Clear button's enabled state.
            control.ClearCommand.RaiseCanExecuteChanged();
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LookupControl)d).SelectByValue(e.NewValue);
        }

        private void SelectByValue(object value)
        {
            // Without a value path or items there is nothing to match against, so SelectedItem
            // stays as it is.
            if (string.IsNullOrEmpty(SelectedValuePath) || Items == null)
            {
                return;
            }

            // Returns early when the chosen item already has this value, so a SelectedValue
            // written by OnSelectedItemChanged does not select again.
            object current = SelectedItem == null ? null : MemberPathReader.Read(SelectedItem, SelectedValuePath);
            if (Equals(current, value))
            {
                return;
            }

            // With SelectedValuePath "Id" and a value of 5, the first item whose Id equals 5 is
            // chosen. When none matches, SelectedItem becomes null: if an item was selected
            // before, its callback then resets SelectedValue to null, while with nothing selected
            // before the value stays and OnItemsChanged retries it when the items change.
            SelectedItem = value == null ? null : Items.Cast<object>().FirstOrDefault(item => Equals(MemberPathReader.Read(item, SelectedValuePath), value));
        }
    }
}
