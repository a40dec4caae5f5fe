#region Using Directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.SiteWisePackagesHUB
{
    /// <summary>
    /// Package history view.
    /// </summary>
    public partial class ShowHistoryForPackageView : UserControl
    {
        /// <summary>
        /// Package history view constructor.
        /// </summary>
        public ShowHistoryForPackageView()
        {
            // The XAML x:Class must match this namespace, not the folder name, or the generated
            // half of this partial class will not pair with it.
            this.InitializeComponent();
        }
    }
}
