/*
 * WPF user control code-behind exposing a bindable DropDownHeight that a click handler copies onto
 * PathDropDownTaskList.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View
{
    /// <summary>
    /// Interaction logic for DefectTaskListView.xaml
    /// /// </summary>
    public partial class DefectTaskListView : UserControl
    {
        /// <summary>
        /// Dependency property, so it can be bound or styled; defaults to 100.0.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty =
            DependencyProperty.Register(
                "DropDownHeight",
                typeof(double),
                typeof(DefectTaskListView),
                new PropertyMetadata(100.0)
            );

        public double DropDownHeight
        {
            get => (double)GetValue(DropDownHeightProperty);
            set => SetValue(DropDownHeightProperty, value);
        }


        public DefectTaskListView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Reads DropDownHeight at click time, so later changes apply on the next click; skipped
        /// while PathDropDownTaskList is null.
        /// </summary>
        private void PathDropDownTaskList_Click(object sender, RoutedEventArgs eventOccurred)
        {
            if (PathDropDownTaskList != null)
            {
                PathDropDownTaskList.DropDownHeight = DropDownHeight;
            }

        }


    }
}
