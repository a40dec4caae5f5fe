// Stand-in for Telerik UI for WPF's GridViewBoundColumnBase: a column bound to a member of each row's item.
using System;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public static readonly DependencyProperty DataFormatStringProperty =
            DependencyProperty.Register(nameof(DataFormatString), typeof(string), typeof(GridViewBoundColumnBase), new PropertyMetadata(null));

        private Binding _dataMemberBinding;

        /// <summary>
        /// The binding that reads the column's value from a row's item. A plain property, so
        /// <c>{Binding ...}</c> in XAML hands over the binding itself.
        /// </summary>
        public Binding DataMemberBinding
        {
            get
            {
                return _dataMemberBinding;
            }

            set
            {
                _dataMemberBinding = value;
                DataControl?.OnColumnLayoutChanged();
            }
        }

        /// <summary>
        /// A binding, against each row's item, that makes that row's cell read-only.
        /// </summary>
        public Binding IsReadOnlyBinding { get; set; }

        public Type DataType { get; set; }

        public string DataFormatString
        {
            get { return (string)GetValue(DataFormatStringProperty); }
            set { SetValue(DataFormatStringProperty, value); }
        }

        /// <summary>
        /// The column's value for the item, as its DataMemberBinding gives it.
        /// </summary>
        public object GetValueForItem(object item)
        {
            return GetCellValue(item);
        }

        internal override string GetMemberPath()
        {
            if (!string.IsNullOrEmpty(SortMemberPath))
            {
                return SortMemberPath;
            }

            return DataMemberBinding != null && DataMemberBinding.Path != null ? DataMemberBinding.Path.Path : UniqueName;
        }

        internal override object GetCellValue(object item)
        {
            return DataMemberBinding == null ? null : PropertyPathReader.Read(item, DataMemberBinding);
        }
    }
}
