/*
 * Hosts a read-only grid inside the control's template as a drop-down picker. The grid is built
 * once, on the first template apply that finds the host part, and is then bound back to this
 * control: it reads ItemsSource and shares SelectedItem both ways. Picking a row closes the
 * drop-down. Every change of SelectedItem or DisplayMemberPath recomputes DisplayText.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A drop-down that lists its items in a grid with the given columns; the chosen row becomes
    /// <see cref="SelectedItem"/> and is shown by <see cref="DisplayMemberPath"/>.
    /// </summary>
    [TemplatePart(Name = GridHostPartName, Type = typeof(Decorator))]
    public class VDropDownGridControl : Control
    {
        /// <summary>
        /// Name of the Decorator the template must supply; if the template has none, no grid is
        /// created.
        /// </summary>
        public const string GridHostPartName = "PART_GridHost";

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable),
            typeof(VDropDownGridControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Two-way by default, so a binding on SelectedItem receives the row picked in the grid;
        /// its change callback refreshes DisplayText.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem",
            typeof(object),
            typeof(VDropDownGridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        /// <summary>
        /// Shares the SelectedItem callback, so changing the path after an item is chosen also
        /// refreshes the shown text.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
            "DisplayMemberPath",
            typeof(string),
            typeof(VDropDownGridControl),
            new PropertyMetadata(null, OnSelectedItemChanged));

        /// <summary>
        /// Written by the change callback: any value set from outside is replaced on the next
        /// change of SelectedItem or DisplayMemberPath.
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.Register(
            "DisplayText",
            typeof(string),
            typeof(VDropDownGridControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Two-way by default, so a binding on it sees the grid close the drop-down after a pick.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            "IsDropDownOpen",
            typeof(bool),
            typeof(VDropDownGridControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Built lazily and kept when the template is applied again, so the same grid, columns and
        /// bindings move to the new host.
        /// </summary>
        private VGridView _grid;

        static VDropDownGridControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VDropDownGridControl), new FrameworkPropertyMetadata(typeof(VDropDownGridControl)));
        }

        public VDropDownGridControl()
        {
            // Its columns are copied into the grid only when the grid is built, so they must be in
            // place before the template is first applied.
            Columns = new ObservableCollection<GridViewColumn>();
        }

        /// <summary>
        /// Columns of the drop-down grid.
        /// </summary>
        public ObservableCollection<GridViewColumn> Columns { get; }

        /// <summary>
        /// Items listed.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// The chosen item.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Member of the chosen item shown in the box.
        /// </summary>
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        /// <summary>
        /// Text shown in the box for the chosen item.
        /// </summary>
        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        /// <summary>
        /// Whether the grid is dropped down.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // GetTemplateChild gives null when the part is missing or is not a Decorator; the
            // pattern test skips both cases.
            if (GetTemplateChild(GridHostPartName) is Decorator host)
            {
                _grid = _grid ?? CreateGrid();
                host.Child = _grid;
            }
        }

        private VGridView CreateGrid()
        {
            // No generated columns and no group panel, so only the columns taken from Columns are
            // shown.
            var grid = new VGridView { AutoGenerateColumns = false, IsReadOnly = true, ShowGroupPanel = false };
            foreach (GridViewColumn column in Columns)
            {
                grid.Columns.Add(column);
            }

            // Bound with this control as Source, so a later change to ItemsSource reaches the
            // grid.
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { Source = this });
            // Two-way: a row picked in the grid sets SelectedItem, which runs
            // OnSelectedItemChanged and so updates DisplayText.
            grid.SetBinding(GridViewDataControl.SelectedItemProperty, new Binding(nameof(SelectedItem)) { Source = this, Mode = BindingMode.TwoWay });
            // Any selection change closes the drop-down, which can include one pushed in from a
            // SelectedItem set from outside.
            grid.SelectionChanged += (sender, e) => IsDropDownOpen = false;
            return grid;
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (VDropDownGridControl)d;
            // A null item shows an empty string; otherwise the text is read from the item through
            // DisplayMemberPath.
            control.DisplayText = control.SelectedItem == null ? string.Empty : MemberPathReader.ReadText(control.SelectedItem, control.DisplayMemberPath);
        }
    }
}
