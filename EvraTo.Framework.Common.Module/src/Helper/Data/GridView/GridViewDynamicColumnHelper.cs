/*
 * Builds Telerik RadGridView columns and column groups at run time from a bound collection of
 * IDataColumn items, and keeps them in step with that collection as it changes. Setting the
 * DynamicColumnItemSource attached property first removes earlier generated columns and groups. It
 * then creates one column group per distinct HeaderGroupName and one bound column per item, and
 * inserts the columns from DynamicColumnStartIndex onward. Each generated column and group is
 * tagged with IsDynamicallyAdded and LinkDataSource, so later updates and cleanup touch only
 * these. A static dictionary maps each observed source collection to its grid, which is how the
 * collection-change and header-change handlers find the grid they must update.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Resource.Controls;

using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.Common.Module.Helper.Data.GridView
{
    public static partial class GridViewDynamicColumnHelper
    {
        /// <summary>
        /// Shared across all grids and keyed by the column collection, so each source maps to one
        /// grid. AttachSourceSelectionChanged only adds a key that is not yet present, so a second
        /// grid bound to the same collection is not recorded here. Its entries are removed only by
        /// DetachSourceSelectionChanged, which runs on a source change or, when CleanupOnUnload is
        /// set, on unload.
        /// </summary>
        private static Dictionary<IEnumerable<IDataColumn>, RadGridView> _targetBySource = new Dictionary<IEnumerable<IDataColumn>, RadGridView>();

        /// <summary>
        /// Column definitions for the grid. Every change of this value regenerates all dynamic
        /// columns and moves the collection-change subscription from the old collection to the new
        /// one.
        /// </summary>
        public static readonly DependencyProperty DynamicColumnItemSourceProperty = DependencyProperty.RegisterAttached(
            "DynamicColumnItemSource",
            typeof(IEnumerable<IDataColumn>),
            typeof(GridViewDynamicColumnHelper),
            new PropertyMetadata(null, OnDynamicColumnItemSourceChanged));

        /// <summary>
        /// Position in the grid's Columns collection where the first generated column goes. It is
        /// added to every collection index when columns are inserted, added, replaced or moved.
        /// </summary>
        public static readonly DependencyProperty DynamicColumnStartIndexProperty = DependencyProperty.RegisterAttached(
            "DynamicColumnStartIndex",
            typeof(int),
            typeof(GridViewDynamicColumnHelper),
            new PropertyMetadata(0));

        /// <summary>
        /// Name of the row item's property that holds the cell values. Each generated column binds
        /// to this path indexed by the column ID. When the path is unset, an empty string is used,
        /// so the indexer applies to the row item itself.
        /// </summary>
        public static readonly DependencyProperty RowCellsCollectionPathProperty = DependencyProperty.RegisterAttached(
            "RowCellsCollectionPath",
            typeof(string),
            typeof(UIHelper),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// When set to true on a RadGridView, the grid's Unloaded event is hooked so that the
        /// source subscription and dictionary entry are dropped on unload.
        /// </summary>
        public static readonly DependencyProperty CleanupOnUnloadProperty = DependencyProperty.RegisterAttached(
            "CleanupOnUnload",
            typeof(bool),
            typeof(GridViewDynamicColumnHelper),
            new PropertyMetadata(false, OnCleanupOnUnloadChanged));

        /// <summary>
        /// Back-reference from a generated column or group to the IDataColumn it was built from.
        /// Handlers find grid columns by comparing this value with the changed item.
        /// </summary>
        public static readonly DependencyProperty LinkDataSourceProperty = DependencyProperty.RegisterAttached(
            "LinkDataSource",
            typeof(IDataColumn),
            typeof(UIHelper),
            new PropertyMetadata(default(PropertyChangedCallback)));

        /// <summary>
        /// Marks columns and groups created here, so that cleanup leaves columns and groups defined
        /// in other ways in place.
        /// </summary>
        public static readonly DependencyProperty IsDynamicallyAddedProperty = DependencyProperty.RegisterAttached(
            "IsDynamicallyAdded",
            typeof(bool),
            typeof(GridViewDynamicColumnHelper),
            new PropertyMetadata(false));

        public static IEnumerable<IDataColumn> GetDynamicColumnItemSource(DependencyObject obj)
        {
            return (IEnumerable<IDataColumn>)obj.GetValue(DynamicColumnItemSourceProperty);
        }

        public static void SetDynamicColumnItemSource(DependencyObject obj, IEnumerable<IDataColumn> value)
        {
            obj.SetValue(DynamicColumnItemSourceProperty, value);
        }

        public static int GetDynamicColumnStartIndex(DependencyObject obj)
        {
            return (int)obj.GetValue(DynamicColumnStartIndexProperty);
        }

        public static void SetDynamicColumnStartIndex(DependencyObject obj, int value)
        {
            obj.SetValue(DynamicColumnStartIndexProperty, value);
        }

        public static string GetRowCellsCollectionPath(DependencyObject obj)
        {
            return (string)obj.GetValue(RowCellsCollectionPathProperty);
        }

        public static void SetRowCellsCollectionPath(DependencyObject obj, string value)
        {
            obj.SetValue(RowCellsCollectionPathProperty, value);
        }

        public static bool GetCleanupOnUnload(DependencyObject obj)
        {
            return (bool)obj.GetValue(CleanupOnUnloadProperty);
        }

        public static void SetCleanupOnUnload(DependencyObject obj, bool value)
        {
            obj.SetValue(CleanupOnUnloadProperty, value);
        }

        public static IDataColumn GetLinkDataSource(DependencyObject obj)
        {
            return (IDataColumn)obj.GetValue(LinkDataSourceProperty);
        }

        public static void SetLinkDataSource(DependencyObject obj, IDataColumn value)
        {
            obj.SetValue(LinkDataSourceProperty, value);
        }

        public static bool GetIsDynamicallyAdded(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDynamicallyAddedProperty);
        }

        public static void SetIsDynamicallyAdded(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDynamicallyAddedProperty, value);
        }

        private static void OnCleanupOnUnloadChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArg)
        {
            RadGridView targetGridView = source as RadGridView;
            // Subscribes on true and unsubscribes on false. Objects that are not RadGridView are
            // ignored.
            if (targetGridView != null && (bool)eventArg.NewValue)
            {
                targetGridView.Unloaded += OnGridViewUnloaded;
            }
            else if (targetGridView != null && !(bool)eventArg.NewValue)
            {
                targetGridView.Unloaded -= OnGridViewUnloaded;
            }
        }

        /// <summary>
        /// When the callback runs, the new value is already stored, so GenerateDynamicColumns reads
        /// it through GetDynamicColumnItemSource. The old collection is detached first so that its
        /// events stop and its dictionary entry is removed before the new one is registered.
        /// </summary>
        private static void OnDynamicColumnItemSourceChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArg)
        {
            RadGridView targetGridView = source as RadGridView;
            if (targetGridView != null)
            {
                DetachSourceSelectionChanged(eventArg.OldValue as IEnumerable<IDataColumn>);
                GenerateDynamicColumns(targetGridView);
                AttachSourceSelectionChanged(targetGridView, eventArg.NewValue as IEnumerable<IDataColumn>);
            }
        }

        /// <summary>
        /// Reads RowCellsCollectionPath on the element type of ItemsSource and checks whether that
        /// property's type implements a generic interface whose definition name contains
        /// IRowCellValuesCollection. Only types with an element type, such as arrays, pass the
        /// first test; any other ItemsSource type, or a missing property, sets the flag to false.
        /// With an empty path or a null ItemsSource, the flag stays true.
        /// </summary>
        public static void EnsureValidRowCellsCollectionExist(RadGridView gridView)
        {
            string rowCellsCollectionPath = GetRowCellsCollectionPath(gridView);
            object source = gridView.ItemsSource;
            bool isValidCollection = true;
            if (!string.IsNullOrWhiteSpace(rowCellsCollectionPath) && source != null)
            {
                PropertyInfo cellValues = null;
                if (source.GetType().HasElementType && (cellValues = source.GetType().GetElementType().GetProperty(rowCellsCollectionPath)) != null)
                    isValidCollection = cellValues.PropertyType.GetInterfaces().Any(x => x.IsGenericType && x.GetGenericTypeDefinition().Name.Contains(nameof(IRowCellValuesCollection)));
                else
                    isValidCollection = false;
            }
        }

        /// <summary>
        /// Removes previously generated columns and groups first, so repeated calls after a source
        /// change or Reset do not stack duplicates. Groups are added before columns so that the
        /// ColumnGroupName set on each column refers to an existing group.
        /// </summary>
        private static void GenerateDynamicColumns(RadGridView gridView)
        {
            CleanupOldGenerateDynamicColumns(gridView);

            IEnumerable<IDataColumn> dynamicColumns = GetDynamicColumnItemSource(gridView);
            string rowCellsCollectionPath = GetRowCellsCollectionPath(gridView) ?? string.Empty;

            // A null or empty source leaves the grid with only the columns that were not generated
            // here.
            if (dynamicColumns != null && dynamicColumns.Any())
            {
                List<GridViewColumnGroup> gridColumnGroups = new List<GridViewColumnGroup>();
                foreach (IDataColumn groupHeadItem in GetGroupHeards(dynamicColumns))
                {
                    gridColumnGroups.Add(GetGridColumnGroup(groupHeadItem, gridView));
                }
                
                if (gridColumnGroups != null && gridColumnGroups.Any())
                {
                    gridView.ColumnGroups.AddRange(gridColumnGroups);
                }

                List<GridViewBoundColumnBase> gridColumns = new List<GridViewBoundColumnBase>();
                foreach (IDataColumn columnItem in dynamicColumns)
                {
                    gridColumns.Add(GetGridColumn(columnItem, gridView, rowCellsCollectionPath));
                }

                // Columns keep source order. For example, with a start index of 2 and three items,
                // they are inserted at positions 2, 3 and 4.
                int startIndex = GetDynamicColumnStartIndex(gridView);
                for (int i = 0; i < gridColumns.Count; i++)
                {
                    gridView.Columns.Insert(startIndex + i, gridColumns[i]);
                }
            }
        }

        /// <summary>
        /// Picks the first column that carries each distinct group name as that group's head. The
        /// head's HeaderGroup and group template and style keys then define the group. For example,
        /// columns A(g1), B(g2) and C(g1) give the heads A and B. First cannot fail here because
        /// every name was taken from the same columns.
        /// </summary>
        public static List<IDataColumn> GetGroupHeards(IEnumerable<IDataColumn> dataColumns)
        {
            List<IDataColumn> groupHeards = null;
            List<string> groupNames = GetDistinctGroupHeardNames(dataColumns);
            groupHeards = groupNames
                .Select(groupName => dataColumns.First(x => x.HeaderGroupName == groupName))
                .ToList();
            return groupHeards ?? new List<IDataColumn>();
        }

        /// <summary>
        /// Blank or whitespace group names are skipped, and names keep the order in which they
        /// first appear. A null or empty input gives an empty list, never null.
        /// </summary>
        public static List<string> GetDistinctGroupHeardNames(IEnumerable<IDataColumn> dataColumns)
        {
            List<string> groupNames = null;
            if (dataColumns != null && dataColumns.Any())
            {
                groupNames = dataColumns
                    .Where(x => !string.IsNullOrWhiteSpace(x.HeaderGroupName))
                    .Select(x => x.HeaderGroupName)
                    .Distinct()
                    .ToList();
            }
            return groupNames ?? new List<string>();
        }

        /// <summary>
        /// Template and style are applied only when the key resolves to a resource of the right
        /// type. The header is bound by path to the head column, so renaming it updates the group.
        /// The group's Name is the shared group name, which member columns reference through
        /// ColumnGroupName.
        /// </summary>
        private static GridViewColumnGroup GetGridColumnGroup(IDataColumn columnItem, RadGridView gridView)
        {
            GridViewColumnGroup gridViewColumnGroup = new GridViewColumnGroup();

            if (!string.IsNullOrWhiteSpace(columnItem.HeaderGroupTemplateStaticResourceKey))
            {
                object template = gridView.FindResource(columnItem.HeaderGroupTemplateStaticResourceKey);
                if (template != null && template is DataTemplate)
                {
                    gridViewColumnGroup.HeaderTemplate = (DataTemplate)template;
                }
            }
            if (!string.IsNullOrWhiteSpace(columnItem.HeaderGroupStyleStaticResourceKey))
            {
                object style = gridView.FindResource(columnItem.HeaderGroupStyleStaticResourceKey);
                if (style != null && style is Style)
                {
                    gridViewColumnGroup.HeaderStyle = (Style)style;
                }
            }

            BindingOperations.SetBinding(gridViewColumnGroup, GridViewColumnGroup.HeaderProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.HeaderGroup)) { Source = columnItem });
            SetIsDynamicallyAdded(gridViewColumnGroup, true);
            SetLinkDataSource(gridViewColumnGroup, columnItem);
            gridViewColumnGroup.Name = columnItem.HeaderGroupName;

            return gridViewColumnGroup;
        }

        /// <summary>
        /// Every per-row binding starts from the cell path. For example, a path of "Cells" and an
        /// ID of 7 give "Cells[7]", and a DataMemberBindingPropertyPath of "Value" then makes
        /// "Cells[7].Value". Items that implement INumericDataColumn get a VGridViewNumericColumn
        /// with its numeric settings copied once; all others get a GridViewDataColumn.
        /// </summary>
        private static GridViewBoundColumnBase GetGridColumn(IDataColumn columnItem, RadGridView gridView, string rowCellsCollectionPath)
        {
            string dataMemberPath = rowCellsCollectionPath + "[" + columnItem.ID + "]";
            GridViewBoundColumnBase gridViewBoundColumn = columnItem is INumericDataColumn
                ? new VGridViewNumericColumn()
                : (GridViewBoundColumnBase)new GridViewDataColumn();
            SetIsDynamicallyAdded(gridViewBoundColumn, true);
            SetLinkDataSource(gridViewBoundColumn, columnItem);
            if (columnItem is INumericDataColumn)
            {
                INumericDataColumn numItem = (INumericDataColumn)columnItem;
                VGridViewNumericColumn numColumn = (VGridViewNumericColumn)gridViewBoundColumn;
                if (!string.IsNullOrWhiteSpace(numItem.MaximumPropertyPath))
                {
                    // Maximum is bound on the column item with a zero fallback, so a missing or
                    // null value yields 0 rather than a binding error.
                    numColumn.SetBinding(VGridViewNumericColumn.MaximumProperty, new Binding(SharedFunctions.GetPropertyName(() => numItem.MaximumPropertyPath)) { Source = columnItem, FallbackValue = 0d, TargetNullValue = 0d });
                }
                numColumn.Minimum = numItem.Minimum;
                numColumn.SmallChange = numItem.SmallChange;
                numColumn.NumberDecimalDigits = numItem.NumberDecimalDigits;
                numColumn.IsInteger = numItem.IsInteger;
                numColumn.ShowButtons = numItem.ShowButtons;
            }
            gridViewBoundColumn.ColumnGroupName = columnItem.HeaderGroupName;
            if (!string.IsNullOrWhiteSpace(columnItem.CellTemplateStaticResourceKey))
            {
                object template = gridView.FindResource(columnItem.CellTemplateStaticResourceKey);
                if (template != null && template is DataTemplate)
                {
                    // The resource template is wrapped in a ContentPresenter whose content is
                    // bound two-way to the row's cell object. The resource template therefore
                    // receives that cell as its data context rather than the whole row.
                    FrameworkElementFactory contentPresenter = new FrameworkElementFactory(typeof(ContentPresenter));
                    contentPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding(dataMemberPath) { Mode = BindingMode.TwoWay });
                    contentPresenter.SetValue(ContentPresenter.ContentTemplateProperty, template);
                    gridViewBoundColumn.CellTemplate = new DataTemplate() { VisualTree = contentPresenter };
                    gridViewBoundColumn.CellTemplate.Seal();
                }
            }
            if (!string.IsNullOrWhiteSpace(columnItem.CellEditTemplateStaticResourceKey))
            {
                object template = gridView.FindResource(columnItem.CellEditTemplateStaticResourceKey);
                if (template != null && template is DataTemplate)
                {
                    // Uses the same wrapping as the cell template, so the edit template also
                    // receives the cell object.
                    FrameworkElementFactory contentPresenter = new FrameworkElementFactory(typeof(ContentPresenter));
                    contentPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding(dataMemberPath) { Mode = BindingMode.TwoWay });
                    contentPresenter.SetValue(ContentPresenter.ContentTemplateProperty, template);
                    gridViewBoundColumn.CellEditTemplate = new DataTemplate() { VisualTree = contentPresenter };
                }
            }
            if (!string.IsNullOrWhiteSpace(columnItem.HeaderTemplateStaticResourceKey))
            {
                object template = gridView.FindResource(columnItem.HeaderTemplateStaticResourceKey);
                if (template != null && template is DataTemplate)
                {
                    // Source is set to the current Header value, not a path, so this header does
                    // not follow later Header changes by itself. OnColumnItemPropertyChanged
                    // rebuilds it when Header changes.
                    ContentPresenter contentPresenter = new ContentPresenter();
                    contentPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding() { Source = columnItem.Header });
                    contentPresenter.SetValue(ContentPresenter.ContentTemplateProperty, template);
                    gridViewBoundColumn.Header = contentPresenter;
                }
            }
            else
            {
                // Without a header template, the header is bound by path to the column item and
                // updates on its own.
                gridViewBoundColumn.SetBinding(GridViewColumn.HeaderProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.Header)) { Source = columnItem });
            }
            if (!string.IsNullOrWhiteSpace(columnItem.ColumnStyleStaticResourceKey))
            {
                object style = gridView.FindResource(columnItem.ColumnStyleStaticResourceKey);
                if (style != null && style is Style)
                {
                    gridViewBoundColumn.Style = (Style)style;
                }
            }
            if (!string.IsNullOrWhiteSpace(columnItem.CellStyleStaticResourceKey))
            {
                object style = gridView.FindResource(columnItem.CellStyleStaticResourceKey);
                if (style != null && style is Style)
                {
                    gridViewBoundColumn.CellStyle = (Style)style;
                }
            }
            if (!string.IsNullOrWhiteSpace(columnItem.FooterCellStyleStaticResourceKey))
            {
                object style = gridView.FindResource(columnItem.FooterCellStyleStaticResourceKey);
                if (style != null && style is Style)
                {
                    gridViewBoundColumn.FooterCellStyle = (Style)style;
                }
            }
            if (!string.IsNullOrWhiteSpace(columnItem.HeaderCellStyleStaticResourceKey))
            {
                object style = gridView.FindResource(columnItem.HeaderCellStyleStaticResourceKey);
                if (style != null && style is Style)
                {
                    gridViewBoundColumn.HeaderCellStyle = (Style)style;
                }
            }

            // The displayed and edited value comes from a property of the cell. The fallback,
            // null-substitute and optional string format values all come from the column item.
            if (!string.IsNullOrWhiteSpace(columnItem.DataMemberBindingPropertyPath))
            {
                Binding dataMemberbinding = new Binding(dataMemberPath + "." + columnItem.DataMemberBindingPropertyPath) { Mode = BindingMode.TwoWay, FallbackValue = columnItem.DataMemberBindingFallbackValue, TargetNullValue = columnItem.DataMemberBindingTargetNullValue };
                if (!string.IsNullOrWhiteSpace(columnItem.DataMemberBindingStringFormat))
                {
                    dataMemberbinding.StringFormat = columnItem.DataMemberBindingStringFormat;
                }
                gridViewBoundColumn.DataMemberBinding = dataMemberbinding;
            }
            // Gives a per-row read-only flag taken from the cell, which falls back to false when
            // the path does not resolve or yields null.
            if (!string.IsNullOrWhiteSpace(columnItem.IsReadOnlyBindingPropertyPath))
            {
                gridViewBoundColumn.IsReadOnlyBinding = new Binding(dataMemberPath + "." + columnItem.IsReadOnlyBindingPropertyPath) { Mode = BindingMode.TwoWay, FallbackValue = false, TargetNullValue = false };
            }

            // Column-wide settings stay bound to the column item. A missing or null source value
            // gives the fallback shown: read-only, left-aligned, visible, auto width, no maximum
            // width, minimum width 20 and not filterable.
            gridViewBoundColumn.SetBinding(GridViewColumn.IsReadOnlyProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.IsReadOnly)) { Source = columnItem, FallbackValue = true, TargetNullValue = true });
            gridViewBoundColumn.SetBinding(GridViewColumn.TextAlignmentProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.TextAlignment)) { Source = columnItem, FallbackValue = TextAlignment.Left, TargetNullValue = TextAlignment.Left });
            gridViewBoundColumn.SetBinding(GridViewColumn.FooterProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.Footer)) { Source = columnItem });
            gridViewBoundColumn.SetBinding(GridViewColumn.IsVisibleProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.IsVisible)) { Source = columnItem, FallbackValue = true, TargetNullValue = true });
            gridViewBoundColumn.SetBinding(GridViewColumn.TabStopModeProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.TabStopMode)) { Source = columnItem, FallbackValue = (GridViewTabStop)6, TargetNullValue = (GridViewTabStop)6 });
            gridViewBoundColumn.SetBinding(GridViewColumn.WidthProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.Width)) { Source = columnItem, FallbackValue = GridViewLength.Auto, TargetNullValue = GridViewLength.Auto });
            gridViewBoundColumn.SetBinding(GridViewColumn.MaxWidthProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.MaxWidth)) { Source = columnItem, FallbackValue = double.PositiveInfinity, TargetNullValue = double.PositiveInfinity });
            gridViewBoundColumn.SetBinding(GridViewColumn.MinWidthProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.MinWidth)) { Source = columnItem, FallbackValue = 20d, TargetNullValue = 20d });
            gridViewBoundColumn.SetBinding(GridViewColumn.IsFilterableProperty, new Binding(SharedFunctions.GetPropertyName(() => columnItem.IsFilterable)) { Source = columnItem, FallbackValue = false, TargetNullValue = false });

            // One subscription is added per generated column. The cleanup, Remove and Replace
            // paths each remove it when they drop the column.
            columnItem.PropertyChanged += OnColumnItemPropertyChanged;

            return gridViewBoundColumn;
        }

        /// <summary>
        /// Handles only Header changes, and only for columns that use a header template, because
        /// path-bound headers already update. It finds the grid by scanning the registered sources
        /// for one that contains the item. It then finds the column whose LinkDataSource is that
        /// same item, and replaces its header with a fresh ContentPresenter around the new value.
        /// </summary>
        private static void OnColumnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IDataColumn columnItem = sender as IDataColumn;
            if (e.PropertyName == "Header")
            {
                var source = _targetBySource.Keys.FirstOrDefault(key => key.Contains(columnItem));
                if (source != null)
                {
                    RadGridView targetGridView = _targetBySource[source];
                    var targetColumn = targetGridView.Columns.OfType<GridViewBoundColumnBase>().FirstOrDefault(col => GetLinkDataSource(col) == columnItem);
                    if (targetColumn != null && !string.IsNullOrWhiteSpace(columnItem.HeaderTemplateStaticResourceKey))
                    {
                        object template = targetGridView.FindResource(columnItem.HeaderTemplateStaticResourceKey);
                        if (template != null && template is DataTemplate)
                        {
                            ContentPresenter contentPresenter = new ContentPresenter();
                            contentPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding() { Source = columnItem.Header });
                            contentPresenter.SetValue(ContentPresenter.ContentTemplateProperty, template);
                            targetColumn.Header = contentPresenter;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a column only when it has both a linked item and the generated flag, and
        /// unsubscribes that item's handler as it goes. Groups are removed by the flag alone.
        /// </summary>
        private static void CleanupOldGenerateDynamicColumns(RadGridView gridView)
        {
            if (gridView != null && gridView.Columns != null)
            {
                gridView.Columns.RemoveAll(col =>
                {
                    var columnItem = GetLinkDataSource(col);
                    var isGenerated = GetIsDynamicallyAdded(col);
                    if (columnItem != null && isGenerated)
                    {
                        columnItem.PropertyChanged -= OnColumnItemPropertyChanged;
                        return true;
                    }
                    return false;
                });

                gridView.ColumnGroups.RemoveAll(group => 
                {
                    return GetIsDynamicallyAdded(group);
                });
            }
        }

        /// <summary>
        /// Collections not in the dictionary are ignored. Indices in the event are collection
        /// positions, so each one is shifted by the start index to become a grid display index.
        /// </summary>
        private static void OnDynamicColumnItemChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IEnumerable<IDataColumn> source = sender as IEnumerable<IDataColumn>;
            if (source != null && _targetBySource.ContainsKey(source))
            {
                RadGridView gridView = _targetBySource[source];
                string rowCellsCollectionPath = GetRowCellsCollectionPath(gridView) ?? string.Empty;
                int startIndex = GetDynamicColumnStartIndex(gridView);
                int newDisplayIndex = 0;
                int actualOldDisplayIndex = 0;
                GridViewBoundColumnBase newGridViewBoundColumn = null;
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Group names are checked against the new items plus the current source
                        // before the new columns reference them. Only names the grid lacks get a
                        // new group.
                        AddNewGroupHeaders(gridView, GetTotalColumnsAfterAdd(GetDynamicColumnItemSource(gridView), e.NewItems));
                        // Each new column is appended and then moved by DisplayIndex. For example,
                        // a start index of 2 and two items added at position 1 get display indices
                        // 3 and 4.
                        newDisplayIndex = e.NewStartingIndex + startIndex;
                        for (int i = 0; i < e.NewItems.Count; i++)
                        {
                            newGridViewBoundColumn = GetGridColumn((IDataColumn)e.NewItems[i], gridView, rowCellsCollectionPath);
                            gridView.Columns.Add(newGridViewBoundColumn);
                            newGridViewBoundColumn.DisplayIndex = newDisplayIndex + i;
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // Removes every column linked to a removed item and unsubscribes its
                        // handler. Columns of items that remain are not touched.
                        gridView.Columns.RemoveAll(col =>
                        {
                            var columnItem = GetLinkDataSource(col);
                            if (columnItem != null && e.OldItems.Contains(columnItem))
                            {
                                columnItem.PropertyChanged -= OnColumnItemPropertyChanged;
                                return true;
                            }
                            return false;
                        });

                        // Drops groups whose head was removed. The call after it re-creates a
                        // group for any name still used in the source, headed by its first
                        // remaining column. For example, removing A from A(g1), C(g1) leaves a g1
                        // group headed by C.
                        gridView.ColumnGroups.RemoveAll(grp => e.OldItems.Contains(GetLinkDataSource(grp)));

                        AddNewGroupHeaders(gridView);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // The column is looked up by display index at the replaced position. Only
                        // the first new item gets a column, placed at that same display index.
                        actualOldDisplayIndex = e.NewStartingIndex + startIndex;

                        var partOldModelGridViewBoundColumn = gridView.Columns.OfType<GridViewBoundColumnBase>().FirstOrDefault(col => col.DisplayIndex == actualOldDisplayIndex);
                        if (partOldModelGridViewBoundColumn != null)
                        {
                            var columnItem = GetLinkDataSource(partOldModelGridViewBoundColumn);
                            if (columnItem != null)
                            {
                                columnItem.PropertyChanged -= OnColumnItemPropertyChanged;
                            }
                            gridView.Columns.Remove(partOldModelGridViewBoundColumn);
                        }

                        newGridViewBoundColumn = GetGridColumn((IDataColumn)e.NewItems[0], gridView, rowCellsCollectionPath);
                        gridView.Columns.Add(newGridViewBoundColumn);
                        newGridViewBoundColumn.DisplayIndex = actualOldDisplayIndex;

                        // A group headed by the replaced item is dropped and then rebuilt from the
                        // current source, so its head becomes the first column still carrying that
                        // name.
                        gridView.ColumnGroups.RemoveAll(grp => e.OldItems.Contains(GetLinkDataSource(grp)));

                        AddNewGroupHeaders(gridView);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        // Moves only the column found at the old display index to the new display
                        // index. Other columns shift through the grid's own DisplayIndex handling.
                        actualOldDisplayIndex = e.OldStartingIndex + startIndex;
                        newDisplayIndex = e.NewStartingIndex + startIndex;
                        gridView.Columns.OfType<GridViewBoundColumnBase>().First(col => col.DisplayIndex == actualOldDisplayIndex).DisplayIndex = newDisplayIndex;
                        break;
                    // Regenerates everything from the current source value, including cleanup of
                    // the old columns and groups.
                    case NotifyCollectionChangedAction.Reset:
                        GenerateDynamicColumns(gridView);
                        break;
                }
            }
        }

        /// <summary>
        /// Existing group names are read from the groups' linked head columns, so groups without a
        /// link do not count as existing. For example, source names {g1, g2} and an existing g1
        /// group add only g2, headed by the first column in dataColumns named g2.
        /// </summary>
        public static void AddNewGroupHeaders(RadGridView gridView, IEnumerable<IDataColumn> dataColumns)
        {
            List<string> dataGroupNames = GetDistinctGroupHeardNames(dataColumns);
            List<string> oldGroupNames = GetDistinctGroupHeardNames(gridView.ColumnGroups.Select(grp => GetLinkDataSource(grp)).OfType<IDataColumn>().ToList());
            List<string> groupNamesToAdd = dataGroupNames.Where(name => !oldGroupNames.Contains(name)).ToList();
            List<IDataColumn> groupHeadsToAdd = groupNamesToAdd.Select(groupName => dataColumns.First(x => x.HeaderGroupName == groupName)).ToList();

            List<GridViewColumnGroup> gridColumnGroups = new List<GridViewColumnGroup>();
            foreach (IDataColumn groupHeadItem in groupHeadsToAdd)
            {
                gridColumnGroups.Add(GetGridColumnGroup(groupHeadItem, gridView));
            }
            if (gridColumnGroups != null && gridColumnGroups.Any())
            {
                gridView.ColumnGroups.AddRange(gridColumnGroups);
            }
        }

        /// <summary>
        /// Adds the groups the grid's current column source names and the grid lacks.
        /// </summary>
        public static void AddNewGroupHeaders(RadGridView gridView)
        {
            AddNewGroupHeaders(gridView, GetDynamicColumnItemSource(gridView));
        }

        /// <summary>
        /// New items come first, so when a name appears among them, AddNewGroupHeaders picks a new
        /// item as that group's head.
        /// </summary>
        private static IEnumerable<IDataColumn> GetTotalColumnsAfterAdd(IEnumerable<IDataColumn> currentItems, System.Collections.IList newItems)
        {
            List<IDataColumn> result = new List<IDataColumn>();
            result.AddRange(newItems.Cast<IDataColumn>());
            result.AddRange(currentItems);
            return result;
        }

        /// <summary>
        /// Also removes its own Unloaded handler. After this the grid gets no collection updates
        /// again until DynamicColumnItemSource changes or CleanupOnUnload is set to true again.
        /// </summary>
        private static void OnGridViewUnloaded(object sender, RoutedEventArgs e)
        {
            RadGridView targetGridView = sender as RadGridView;
            if (targetGridView != null)
            {
                targetGridView.Unloaded -= OnGridViewUnloaded;
                DetachSourceSelectionChanged(GetDynamicColumnItemSource(targetGridView));
            }
        }

        /// <summary>
        /// The handler is attached only when the source raises collection-change notifications. The
        /// dictionary entry is still added for plain enumerables, so Header changes can find the
        /// grid.
        /// </summary>
        private static void AttachSourceSelectionChanged(RadGridView gridView, IEnumerable<IDataColumn> source)
        {
            if (source != null && source is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)source).CollectionChanged += OnDynamicColumnItemChanged;
            }
            if (source != null && _targetBySource != null && !_targetBySource.ContainsKey(source))
            {
                _targetBySource.Add(source, gridView);
            }
        }

        /// <summary>
        /// Reverses AttachSourceSelectionChanged. A null source does nothing, and removing a key
        /// that is absent is skipped.
        /// </summary>
        private static void DetachSourceSelectionChanged(IEnumerable<IDataColumn> source)
        {
            if (source != null && source is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)source).CollectionChanged -= OnDynamicColumnItemChanged;
            }
            if (source != null && _targetBySource != null && _targetBySource.ContainsKey(source))
            {
                _targetBySource.Remove(source);
            }
        }
    }
}
