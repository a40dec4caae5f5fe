/*
 * Code-behind for the hours variance report dialog; its click handler moves grid selection to the
 * cell holding the clicked button.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// Interaction logic for HoursVarianceReportDialogView.xaml
    /// </summary>
    public partial class HoursVarianceReportDialogView
    {
        public HoursVarianceReportDialogView()
        {
            InitializeComponent();
        }

        private void SetSelectedItem(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // Finds the enclosing grid cell up the visual tree; outside any cell it is null and
            // nothing changes.
            var cell = button.ParentOfType<GridViewCell>();
            if (cell != null)
            {
                cell.IsSelected = true;
                cell.IsCurrent = true;
                cell.Focus();
            }
        }
    }
}
