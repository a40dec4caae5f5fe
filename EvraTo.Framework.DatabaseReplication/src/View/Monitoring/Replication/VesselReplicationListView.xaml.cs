/*
 * Code-behind for a view whose layout lives in XAML; this part of the partial class holds only a
 * constructor.
 */
namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.Replication
{
    using EvraTo.Framework.Resource.CommonHelpers;
    using EvraTo.Framework.Resource.CommonHelpers.GridView;
    using EvraTo.Framework.Resource.CommonHelpers.Theme;
    using EvraTo.Framework.Resource.ErrorHandling;

    /// <summary>
    /// Interaction logic for VesselReplicationListView.xaml
    /// </summary>
    public partial class VesselReplicationListView
    {
        public VesselReplicationListView()
        {
            // Builds the element tree from the markup; until this runs, the fields for named
            // elements are still unset.
            InitializeComponent();
        }
    }
}
