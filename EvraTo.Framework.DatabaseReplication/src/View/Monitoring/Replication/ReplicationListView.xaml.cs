/*
 * Partial code-behind for a view declared in XAML; this half adds nothing beyond construction.
 */
namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.Replication
{
    using EvraTo.Framework.Resource.CommonHelpers;
    using EvraTo.Framework.Resource.CommonHelpers.GridView;
    using EvraTo.Framework.Resource.CommonHelpers.Theme;
    using EvraTo.Framework.Resource.ErrorHandling;

    /// <summary>
    /// Interaction logic for ReplicationListView.xaml
    /// </summary>
    public partial class ReplicationListView
    {
        public ReplicationListView()
        {
            // Loads the XAML markup into this instance, so any code that touches named elements
            // must come after this call.
            InitializeComponent();
        }
    }
}
