using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The data grid of the views: the grid stand-in with the views' own additions, i.e. behaviours
    /// listed in XAML, columns hidden while grouped, and export of the shown rows to a workbook. A row's add,
    /// edit, validation, update and delete are handed to the <see cref="IEditableCollection"/> the grid is bound to.
    /// </summary>
    public class VGridView : RadGridView
    {
        public static readonly DependencyProperty ShowColumnWhenGroupedProperty = DependencyProperty.RegisterAttached(
            "ShowColumnWhenGrouped",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(true, OnShowColumnWhenGroupedChanged));

        public static readonly DependencyProperty HeaderStyleProperty = DependencyProperty.Register(
            "HeaderStyle",
            typeof(Style),
            typeof(VGridView),
            new PropertyMetadata(default(Style), OnHeaderStyleChanged));

        /// <summary>
        /// Style of the column header cells: applied to the grid's header cells when it targets them.
        /// </summary>
        public Style HeaderStyle
        {
            get { return (Style)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        public static readonly DependencyProperty RowMinHeightProperty = DependencyProperty.Register(
            "RowMinHeight",
            typeof(double),
            typeof(VGridView),
            new PropertyMetadata(0d));

        /// <summary>
        /// Smallest height of a row.
        /// </summary>
        public double RowMinHeight
        {
            get { return (double)GetValue(RowMinHeightProperty); }
            set { SetValue(RowMinHeightProperty, value); }
        }

        public static readonly DependencyProperty ShowFooterProperty = DependencyProperty.Register(
            "ShowFooter",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether the footer (totals) row may be shown.
        /// </summary>
        public bool ShowFooter
        {
            get { return (bool)GetValue(ShowFooterProperty); }
            set { SetValue(ShowFooterProperty, value); }
        }

        public static readonly DependencyProperty ShowInGroupFooterProperty = DependencyProperty.Register(
            "ShowInGroupFooter",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether group footers may be shown.
        /// </summary>
        public bool ShowInGroupFooter
        {
            get { return (bool)GetValue(ShowInGroupFooterProperty); }
            set { SetValue(ShowInGroupFooterProperty, value); }
        }

        public static readonly DependencyProperty GroupMemberPathProperty = DependencyProperty.Register(
            "GroupMemberPath",
            typeof(string),
            typeof(VGridView),
            new PropertyMetadata(default(string), OnGroupMemberPathChanged));

        /// <summary>
        /// Member the rows are grouped by.
        /// </summary>
        public string GroupMemberPath
        {
            get { return (string)GetValue(GroupMemberPathProperty); }
            set { SetValue(GroupMemberPathProperty, value); }
        }

        public static readonly DependencyProperty HeaderVisibilityProperty = DependencyProperty.Register(
            "HeaderVisibility",
            typeof(Visibility),
            typeof(VGridView),
            new PropertyMetadata(Visibility.Visible, OnHeaderVisibilityChanged));

        /// <summary>
        /// Whether the column headers are shown.
        /// </summary>
        public Visibility HeaderVisibility
        {
            get { return (Visibility)GetValue(HeaderVisibilityProperty); }
            set { SetValue(HeaderVisibilityProperty, value); }
        }

        public static readonly DependencyProperty IsCustomSortingEnabledProperty = DependencyProperty.Register(
            "IsCustomSortingEnabled",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(false));

        /// <summary>
        /// Leaves sorting to the Sorting event's handler.
        /// </summary>
        public bool IsCustomSortingEnabled
        {
            get { return (bool)GetValue(IsCustomSortingEnabledProperty); }
            set { SetValue(IsCustomSortingEnabledProperty, value); }
        }

        public static readonly DependencyProperty ShowFilteringRowProperty = DependencyProperty.Register(
            "ShowFilteringRow",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(false));

        /// <summary>
        /// Whether a row of filter boxes is shown under the headers.
        /// </summary>
        public bool ShowFilteringRow
        {
            get { return (bool)GetValue(ShowFilteringRowProperty); }
            set { SetValue(ShowFilteringRowProperty, value); }
        }

        public static readonly DependencyProperty ShowInsertRowProperty = DependencyProperty.Register(
            "ShowInsertRow",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(false));

        /// <summary>
        /// Whether the row for adding items is shown.
        /// </summary>
        public bool ShowInsertRow
        {
            get { return (bool)GetValue(ShowInsertRowProperty); }
            set { SetValue(ShowInsertRowProperty, value); }
        }

        public static readonly DependencyProperty CanUserGroupProperty = DependencyProperty.Register(
            "CanUserGroup",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether the user may group by a column.
        /// </summary>
        public bool CanUserGroup
        {
            get { return (bool)GetValue(CanUserGroupProperty); }
            set { SetValue(CanUserGroupProperty, value); }
        }

        public static readonly DependencyProperty DataLoadModeProperty = DependencyProperty.Register(
            "DataLoadMode",
            typeof(GridDataLoadMode),
            typeof(VGridView),
            new PropertyMetadata(GridDataLoadMode.Synchronous));

        /// <summary>
        /// How the rows are loaded.
        /// </summary>
        public GridDataLoadMode DataLoadMode
        {
            get { return (GridDataLoadMode)GetValue(DataLoadModeProperty); }
            set { SetValue(DataLoadModeProperty, value); }
        }

        public static readonly DependencyProperty FooterRowHeightProperty = DependencyProperty.Register(
            "FooterRowHeight",
            typeof(double),
            typeof(VGridView),
            new PropertyMetadata(double.NaN));

        /// <summary>
        /// Height of the footer row.
        /// </summary>
        public double FooterRowHeight
        {
            get { return (double)GetValue(FooterRowHeightProperty); }
            set { SetValue(FooterRowHeightProperty, value); }
        }

        public static readonly DependencyProperty ShowGroupByControlProperty = DependencyProperty.Register(
            "ShowGroupByControl",
            typeof(bool),
            typeof(VGridView),
            new PropertyMetadata(true, OnShowGroupByControlChanged));

        /// <summary>
        /// Whether the group-by area is shown.
        /// </summary>
        public bool ShowGroupByControl
        {
            get { return (bool)GetValue(ShowGroupByControlProperty); }
            set { SetValue(ShowGroupByControlProperty, value); }
        }

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register(
            "VerticalScrollBarVisibility",
            typeof(ScrollBarVisibility),
            typeof(VGridView),
            new PropertyMetadata(ScrollBarVisibility.Auto, OnVerticalScrollBarVisibilityChanged));

        /// <summary>
        /// Vertical scroll bar of the rows.
        /// </summary>
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        public static readonly DependencyProperty IsSynchronizedWithCurrentItemProperty = DependencyProperty.Register(
            "IsSynchronizedWithCurrentItem",
            typeof(bool?),
            typeof(VGridView),
            new PropertyMetadata(default(bool?), OnIsSynchronizedWithCurrentItemChanged));

        /// <summary>
        /// Keeps the selected row and the items view's current item the same.
        /// </summary>
        public bool? IsSynchronizedWithCurrentItem
        {
            get { return (bool?)GetValue(IsSynchronizedWithCurrentItemProperty); }
            set { SetValue(IsSynchronizedWithCurrentItemProperty, value); }
        }

        public VGridView()
        {
            Behaviors = new ObservableCollection<object>();
            Behaviors.CollectionChanged += OnBehaviorsChanged;
            Columns.CollectionChanged += OnColumnsChanged;
            AddingNewDataItem += OnAddingNewDataItem;
            RowEditEnded += OnRowEditEnded;
        }

        /// <summary>
        /// Commands waiting to be run on the grid by <see cref="ExecutePendingCommand"/>.
        /// </summary>
        public ObservableCollection<ICommand> PendingCommands { get; } = new ObservableCollection<ICommand>();

        /// <summary>
        /// Behaviours listed in XAML; each one that is an interactivity behaviour is attached to the grid.
        /// </summary>
        public ObservableCollection<object> Behaviors { get; }

        public static bool GetShowColumnWhenGrouped(DependencyObject element)
        {
            return (bool)element.GetValue(ShowColumnWhenGroupedProperty);
        }

        public static void SetShowColumnWhenGrouped(DependencyObject element, bool value)
        {
            element.SetValue(ShowColumnWhenGroupedProperty, value);
        }

        /// <summary>
        /// Writes the grid's shown columns and rows into a new workbook under a title, leaving out
        /// the first or the last column (a selection or an action column) on request.
        /// </summary>
        public Workbook CreateWorkbook(string fileHeader, bool removeFirstColumn, bool removeLastColumn)
        {
            var columns = Columns.OfType<GridViewBoundColumnBase>().Where(column => column.IsVisible).OrderBy(column => column.DisplayIndex).ToList();
            if (removeFirstColumn && columns.Count > 0)
            {
                columns.RemoveAt(0);
            }

            if (removeLastColumn && columns.Count > 0)
            {
                columns.RemoveAt(columns.Count - 1);
            }

            return SpreadsheetHelper.CreateWorkbook(fileHeader, columns, Items.Cast<object>(), ShowColumnHeaders);
        }

        /// <summary>
        /// The row whose cell is being edited (holds the keyboard focus in an editor); null when none is.
        /// </summary>
        public GridViewRow RowInEditMode
        {
            get
            {
                var focused = Keyboard.FocusedElement as DependencyObject;
                if (!(focused is TextBoxBase || focused is Selector || focused is ToggleButton) || !IsAncestorOf(focused))
                {
                    return null;
                }

                return UIHelper.FindVisualParent<GridViewRow>(focused);
            }
        }

        /// <summary>
        /// Runs the pending commands on the grid, in order, and empties the list. A routed command
        /// named BeginInsert starts a new row; other routed commands are run with the grid as target.
        /// </summary>
        public void ExecutePendingCommand()
        {
            foreach (ICommand command in PendingCommands.ToList())
            {
                PendingCommands.Remove(command);
                if (command is RoutedCommand routed)
                {
                    if (routed.Name == nameof(BeginInsert))
                    {
                        BeginInsert();
                    }
                    else if (routed.CanExecute(null, this))
                    {
                        routed.Execute(null, this);
                    }
                }
                else if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            }
        }

        /// <summary>
        /// Reads the rows again from the items source and redraws them.
        /// </summary>
        public void Rebind()
        {
            Items.Refresh();
        }

        /// <summary>
        /// Deletes the selected rows through the bound editable collection on the Delete key, when the user may
        /// delete rows and no cell is being edited.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Delete && CanUserDeleteRows && !IsReadOnly && RowInEditMode == null && ItemsSource is IEditableCollection editable)
            {
                foreach (object item in SelectedItems.ToList())
                {
                    editable.Delete(item);
                }

                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// The item of a new row comes from the bound editable collection, which begins its edit (or refuses it).
        /// </summary>
        private void OnAddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            if (ItemsSource is IEditableCollection editable)
            {
                var cancel = false;
                e.NewObject = editable.Create();
                editable.BeginEdit(e.NewObject, ref cancel);
                e.Cancel = cancel || e.NewObject == null;
            }
        }

        /// <summary>
        /// An ended row edit (a new row or a changed cell) is validated by the bound editable collection and, when
        /// valid, updated and ended there; the grid keeps no values from before the edit.
        /// </summary>
        private void OnRowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            if (ItemsSource is IEditableCollection editable && editable.Validate(e.NewData, new Dictionary<string, object>()))
            {
                editable.Update(e.NewData);
                editable.EndEdit(e.NewData);
            }
        }

        private static void OnHeaderStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (VGridView)d;
            if (e.OldValue is Style oldStyle && IsHeaderCellStyle(oldStyle) && grid.Resources[oldStyle.TargetType] == oldStyle)
            {
                grid.Resources.Remove(oldStyle.TargetType);
            }

            if (e.NewValue is Style newStyle && IsHeaderCellStyle(newStyle))
            {
                grid.Resources[newStyle.TargetType] = newStyle;
            }
        }

        private static bool IsHeaderCellStyle(Style style)
        {
            return style.TargetType != null && typeof(GridViewHeaderCell).IsAssignableFrom(style.TargetType);
        }

        private static void OnGroupMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (VGridView)d;
            if (e.OldValue is string oldMember)
            {
                foreach (GroupDescriptor descriptor in grid.GroupDescriptors.OfType<GroupDescriptor>().Where(g => g.Member == oldMember).ToList())
                {
                    grid.GroupDescriptors.Remove(descriptor);
                }
            }

            if (e.NewValue is string newMember && newMember.Length > 0)
            {
                grid.GroupDescriptors.Add(new GroupDescriptor { Member = newMember });
            }
        }

        private static void OnHeaderVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VGridView)d).ShowColumnHeaders = (Visibility)e.NewValue == Visibility.Visible;
        }

        private static void OnShowGroupByControlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VGridView)d).ShowGroupPanel = (bool)e.NewValue;
        }

        private static void OnVerticalScrollBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollViewer.SetVerticalScrollBarVisibility(d, (ScrollBarVisibility)e.NewValue);
        }

        private static void OnIsSynchronizedWithCurrentItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (VGridView)d;
            grid.Items.CurrentChanged -= grid.OnCurrentItemChanged;
            grid.SelectionChanged -= grid.OnSelectionChangedForCurrentItem;
            if (grid.IsSynchronizedWithCurrentItem == true)
            {
                grid.Items.CurrentChanged += grid.OnCurrentItemChanged;
                grid.SelectionChanged += grid.OnSelectionChangedForCurrentItem;
            }
        }

        private void OnCurrentItemChanged(object sender, System.EventArgs e)
        {
            if (!Equals(SelectedItem, Items.CurrentItem))
            {
                SelectedItem = Items.CurrentItem;
            }
        }

        private void OnSelectionChangedForCurrentItem(object sender, SelectionChangeEventArgs e)
        {
            if (SelectedItem != null && !Equals(Items.CurrentItem, SelectedItem))
            {
                Items.MoveCurrentTo(SelectedItem);
            }
        }

        private static void OnShowColumnWhenGroupedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadGridView grid)
            {
                foreach (GridViewColumn column in grid.Columns)
                {
                    column.ShowColumnWhenGrouped = (bool)e.NewValue;
                }
            }
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null || ReadLocalValue(ShowColumnWhenGroupedProperty) == DependencyProperty.UnsetValue)
            {
                return;
            }

            bool show = GetShowColumnWhenGrouped(this);
            foreach (GridViewColumn column in e.NewItems.OfType<GridViewColumn>())
            {
                column.ShowColumnWhenGrouped = show;
            }
        }

        private void OnBehaviorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (IAttachedObject behavior in e.OldItems.OfType<IAttachedObject>())
                {
                    behavior.Detach();
                }
            }

            if (e.NewItems != null)
            {
                foreach (IAttachedObject behavior in e.NewItems.OfType<IAttachedObject>())
                {
                    behavior.Attach(this);
                }
            }
        }
    }
}
