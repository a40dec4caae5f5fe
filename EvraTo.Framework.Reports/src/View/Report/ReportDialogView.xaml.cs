/*
 * Code-behind for the report dialog. Each time the dialog's size changes, it recentres the hosting
 * Telerik RadWindow over the window that owns it.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Reports.View.Report
{
    /// <summary>
    /// Interaction logic for ReportDialogView.xaml
    /// </summary>
    public partial class ReportDialogView
    {
        public ReportDialogView()
        {
            InitializeComponent();
        }

        private void ReportDialogView_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            RadWindow wind = UIHelper.FindVisualParent<RadWindow>(this);
            if (wind != null)
            {
                wind.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // CenterOwner stays set unless the owner is a WPF Window whose position can be
                // read. Example: an owner at Left 100 and 800 wide, with a 400-wide dialog, gives
                // Left = 100 + (800 - 400) / 2 = 300.
                if (wind.Owner is Window parent)
                {
                    // Manual placement is set so that the explicit Left and Top below decide the
                    // position.
                    wind.WindowStartupLocation = WindowStartupLocation.Manual;
                    wind.Left = parent.Left + (parent.ActualWidth - wind.ActualWidth) / 2;
                    wind.Top = parent.Top + (parent.ActualHeight - wind.ActualHeight) / 2;
                }
            }
        }
    }
}
