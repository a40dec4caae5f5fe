/*
 * Working-list view whose bindable DropDownHeight is pushed onto its drop-down button on each
 * click.
 */
#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.Common.Module.View.Crew
{
    public partial class WorkingListView
    {
        /// <summary>
        /// A dependency property, so XAML can set or bind the height; when unset it stays 100.0.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty = DependencyProperty.Register(
            "DropDownHeight", typeof(double), typeof(WorkingListView), new PropertyMetadata(100.0));

        public double DropDownHeight
        {
            get => (double)GetValue(DropDownHeightProperty);
            set => SetValue(DropDownHeightProperty, value);
        }

        #region Constructor

        public WorkingListView() {
            this.InitializeComponent();
        }

        #endregion

        /// <summary>
        /// The working list drops down at the height this view is given (the button opens it).
        /// </summary>
        private void PathDropDownWorkingList_OnClick(object sender, RoutedEventArgs e)
        {
            // Read at click time, so a height changed after load still takes effect the next time
            // the list opens.
            PathDropDownWorkingList.DropDownHeight = DropDownHeight;
        }
    }
}
