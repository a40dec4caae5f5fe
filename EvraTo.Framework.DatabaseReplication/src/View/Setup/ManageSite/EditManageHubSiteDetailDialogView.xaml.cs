/*
 * Code-behind for a WPF user control that holds no state and only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.ManageSite
{
    /// <summary>
    /// Interaction logic for EditManageHubSiteDetailDialogView.xaml
    /// </summary>
    public partial class EditManageHubSiteDetailDialogView : UserControl
    {
        #region Constructor

        public EditManageHubSiteDetailDialogView()
        {
            // Loads the XAML so that its named elements exist.
            InitializeComponent();
        }

        #endregion
    }
}
