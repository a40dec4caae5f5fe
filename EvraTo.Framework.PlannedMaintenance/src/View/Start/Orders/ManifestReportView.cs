/*
 * The constructor defines no behavior beyond InitializeComponent, which must run before the view's
 * components are used.
 */
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class ManifestReportView
    {
        public ManifestReportView()
        {
            InitializeComponent();
        }
    }
}
