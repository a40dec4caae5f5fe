/*
 * Code-behind for a view whose layout is defined in XAML; only construction happens here.
 */
namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.SiteWisePackagesHUB
{
    using EvraTo.Framework.Resource.CommonHelpers;
    using EvraTo.Framework.Resource.CommonHelpers.GridView;
    using EvraTo.Framework.Resource.CommonHelpers.Theme;
    using EvraTo.Framework.Resource.ErrorHandling;

    /// <summary>
    /// Interaction logic for SiteWisePackageHubView.xaml
    /// </summary>
    public partial class SiteWisePackageHubView
    {
        public SiteWisePackageHubView()
        {
            // Parses the associated XAML and wires up its named elements, so any extra setup
            // belongs after this call.
            InitializeComponent();
        }
    }
}
