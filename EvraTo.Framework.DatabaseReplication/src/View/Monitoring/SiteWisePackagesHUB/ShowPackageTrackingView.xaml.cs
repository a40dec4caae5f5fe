#region Using Directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.SiteWisePackagesHUB
{
    /// <summary>
    /// Package tracking view.
    /// </summary>
    public partial class ShowPackageTrackingView : UserControl
    {
        /// <summary>
        /// Package tracking view constructor.
        /// </summary>
        public ShowPackageTrackingView()
        {
            // The XAML x:Class names this SiteWisePackagesHUB namespace. Renaming either side
            // alone breaks the generated InitializeComponent.
            this.InitializeComponent();
        }
    }
}
