/*
 * Code-behind for the dashboard view: besides loading its XAML, it blocks the Backspace key in the
 * client and technical fleet combo boxes. Both handlers run on the tunnelling preview key event,
 * so marking it handled stops Backspace before the combo box's own text editing sees it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.CMP.View
{
    /// <summary>
    /// Interaction logic for CMPDashboardView.xaml
    /// </summary>
    public partial class CMPDashboardView : UserControl
    {
        public CMPDashboardView()
        {
            InitializeComponent();
        }

        #region ON KEY DOWN -  ComboBoxClient_PreviewKeyDown

        private void ComboBoxClient_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Backspace is stopped; every other key passes through unchanged.
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        #endregion
        #region ON KEY DOWN -  ComboBoxTechnicalFleet_PreviewKeyDown

        private void ComboBoxTechnicalFleet_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        #endregion
    }
}
