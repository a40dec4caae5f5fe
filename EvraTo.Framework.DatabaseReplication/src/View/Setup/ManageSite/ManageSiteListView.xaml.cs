/*
 * Holds no logic beyond loading the WPF user control defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.ManageSite
{
    /// <summary>
    /// Interaction logic for ManageSiteListView.xaml
    /// </summary>
    public partial class ManageSiteListView : UserControl
    {
        #region Constructor

        public ManageSiteListView()
        {
            // Creates the control's visual tree from the markup.
            InitializeComponent();
        }

        #endregion
    }
}
