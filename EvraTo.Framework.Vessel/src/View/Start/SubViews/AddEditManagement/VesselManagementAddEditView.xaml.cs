using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement
{
    /// <summary>
    /// Hosts the add/edit vessel management view.
    /// </summary>
    public partial class VesselManagementAddEditView : UserControl
    {
        public VesselManagementAddEditView()
        {
            InitializeComponent();
        }
    }
}
