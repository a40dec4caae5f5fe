// Stand-in for Telerik UI for WPF's GridViewCell: shows a column's value for a row's item and edits it on double-click.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCell : GridViewCellBase
    {
        public static readonly DependencyProperty TextTrimmingProperty =
            DependencyProperty.Register(nameof(TextTrimming), typeof(TextTrimming), typeof(GridViewCell), new PropertyMetadata(TextTrimming.None));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(GridViewCell), new PropertyMetadata(false));

        public static readonly DependencyProperty IsCurrentProperty =
            DependencyProperty.Register(nameof(IsCurrent), typeof(bool), typeof(GridViewCell), new PropertyMetadata(false));

        private GridViewRow _row;
        private BindingExpressionBase _editBinding;

        public TextTrimming TextTrimming
        {
            get { return (TextTrimming)GetValue(TextTrimmingProperty); }
            set { SetValue(TextTrimmingProperty, value); }
        }

        public bool IsInEditMode { get; private set; }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public bool IsCurrent
        {
            get { return (bool)GetValue(IsCurrentProperty); }
            set { SetValue(IsCurrentProperty, value); }
        }

        /// <summary>
        /// The column of the cell.
        /// </summary>
        public GridViewColumn DataColumn
        {
            get { return Column; }
        }

        /// <summary>
        /// The column's value for the row's item.
        /// </summary>
        public object Value
        {
            get { return Column == null ? null : Column.GetCellValue(Item); }
        }

        internal void Prepare(GridViewRow row, GridViewColumn column)
        {
            _row = row;
            Column = column;
            if (column.CellStyle != null)
            {
                Style = column.CellStyle;
            }

            Padding = column.Padding;
            if (column.TextTrimming != TextTrimming.None)
            {
                TextTrimming = column.TextTrimming;
            }

            ShowValue();
        }

        /// <summary>
        /// Writes the edited value back to the item and shows the value again.
        /// </summary>
        public bool CommitEdit()
        {
            if (!IsInEditMode)
            {
                return true;
            }

            _editBinding?.UpdateSource();
            _editBinding = null;
            IsInEditMode = false;
            ShowValue();
            // RowEditEnded is raised here each time a single cell commits. RadGridView raises
            // CellEditEnded for a cell and RowEditEnded only when the edit of the whole row ends.
            _row?.DataControl?.OnRowEditEnded(_row.Item);
            return true;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (_row?.DataControl != null)
            {
                _row.DataControl.CurrentCell = this;
            }
        }

        /// <summary>
        /// Only a double-click starts an edit in this stub, and only focus leaving the cell ends
        /// one, always by committing; RadGridView also has keyboard editing, where Escape cancels
        /// the edit and leaves the item unchanged.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (!IsInEditMode && CanEdit())
            {
                BeginEdit();
                e.Handled = true;
            }
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if (IsInEditMode && !(bool)e.NewValue)
            {
                CommitEdit();
            }
        }

        private object Item
        {
            get { return _row == null ? null : _row.Item; }
        }

        private bool CanEdit()
        {
            GridViewDataControl grid = _row == null ? null : _row.DataControl;
            if (grid == null || grid.IsReadOnly || Column == null || Column.IsReadOnly || Column is GridViewSelectColumn)
            {
                return false;
            }

            if (Column is GridViewBoundColumnBase bound && bound.IsReadOnlyBinding != null && PropertyPathReader.Read(Item, bound.IsReadOnlyBinding) is bool readOnly && readOnly)
            {
                return false;
            }

            return (Column.CellEditTemplate ?? Column.EditTemplate) != null || (Column is GridViewBoundColumnBase b && b.DataMemberBinding != null);
        }

        private void BeginEdit()
        {
            IsInEditMode = true;
            DataTemplate editTemplate = Column.CellEditTemplate ?? Column.EditTemplate;
            if (editTemplate != null)
            {
                Content = new ContentPresenter { Content = Item, ContentTemplate = editTemplate };
                return;
            }

            var bound = (GridViewBoundColumnBase)Column;
            Binding binding = EditBinding(bound.DataMemberBinding);
            if (Column is GridViewComboBoxColumn comboColumn)
            {
                var comboBox = new ComboBox
                {
                    ItemsSource = comboColumn.ItemsSource,
                    DisplayMemberPath = comboColumn.DisplayMemberPath,
                    SelectedValuePath = comboColumn.SelectedValueMemberPath
                };
                _editBinding = comboBox.SetBinding(string.IsNullOrEmpty(comboColumn.SelectedValueMemberPath) ? Selector.SelectedItemProperty : Selector.SelectedValueProperty, binding);
                Content = comboBox;
                comboBox.Loaded += (sender, args) => comboBox.Focus();
                return;
            }

            var textBox = new TextBox { TextAlignment = Column.TextAlignment };
            _editBinding = textBox.SetBinding(TextBox.TextProperty, binding);
            Content = textBox;
            textBox.Loaded += (sender, args) =>
            {
                textBox.Focus();
                textBox.SelectAll();
            };
        }

        private Binding EditBinding(Binding source)
        {
            Binding copy = PropertyPathReader.CopyOneWay(source, false);
            copy.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            copy.Mode = IsWritable(Item, source.Path == null ? null : source.Path.Path) ? BindingMode.TwoWay : BindingMode.OneWay;
            return copy;
        }

        private static bool IsWritable(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
            {
                return false;
            }

            object target = item;
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                if (target == null || parts[i].IndexOf('[') >= 0)
                {
                    return true;
                }

                PropertyInfo property = target.GetType().GetProperty(parts[i]);
                if (property == null)
                {
                    return false;
                }

                if (i == parts.Length - 1)
                {
                    return property.CanWrite && property.GetSetMethod() != null;
                }

                target = property.GetValue(target, null);
            }

            return false;
        }

        private void ShowValue()
        {
            object item = Item;
            GridViewColumn column = Column;
            if (column is GridViewSelectColumn)
            {
                var checkBox = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(GridViewRow.IsSelected)) { Source = _row, Mode = BindingMode.TwoWay });
                Content = checkBox;
                return;
            }

            if (column is GridViewToggleRowDetailsColumn)
            {
                Content = null;
                return;
            }

            if (column.CellTemplate != null)
            {
                Content = new ContentPresenter { Content = item, ContentTemplate = column.CellTemplate };
                return;
            }

            if (column is GridViewComboBoxColumn comboColumn && comboColumn.DataMemberBinding != null)
            {
                Content = NewTextBlock(column, DisplayText(comboColumn, comboColumn.GetValueForItem(item)));
                return;
            }

            if (column is GridViewBoundColumnBase bound && bound.DataMemberBinding != null)
            {
                Binding display = PropertyPathReader.CopyOneWay(bound.DataMemberBinding, true);
                if (!string.IsNullOrEmpty(bound.DataFormatString))
                {
                    display.StringFormat = bound.DataFormatString.StartsWith("{}", StringComparison.Ordinal) ? bound.DataFormatString.Substring(2) : bound.DataFormatString;
                }

                TextBlock textBlock = NewTextBlock(column, null);
                textBlock.SetBinding(TextBlock.TextProperty, display);
                Content = textBlock;
                return;
            }

            Content = null;
        }

        private TextBlock NewTextBlock(GridViewColumn column, string text)
        {
            return new TextBlock
            {
                Text = text,
                TextAlignment = column.TextAlignment,
                TextWrapping = column.TextWrapping,
                TextTrimming = TextTrimming,
                VerticalAlignment = VerticalAlignment.Center
            };
        }

        private static string DisplayText(GridViewComboBoxColumn column, object value)
        {
            if (column.ItemsSource != null && !string.IsNullOrEmpty(column.SelectedValueMemberPath))
            {
                foreach (object option in column.ItemsSource)
                {
                    if (Equals(PropertyPathReader.Read(option, column.SelectedValueMemberPath), value))
                    {
                        return Convert.ToString(PropertyPathReader.Read(option, column.DisplayMemberPath), CultureInfo.CurrentCulture);
                    }
                }
            }

            return Convert.ToString(string.IsNullOrEmpty(column.DisplayMemberPath) ? value : PropertyPathReader.Read(value, column.DisplayMemberPath), CultureInfo.CurrentCulture);
        }
    }
}
