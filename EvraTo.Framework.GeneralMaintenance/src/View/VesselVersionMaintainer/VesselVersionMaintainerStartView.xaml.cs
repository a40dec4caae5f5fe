using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.VesselVersionMaintainer
{
    /// <para type="code-behind">Defines view with datagrid layout initialised;</para> 
    /// <para type="code-behind">Interaction logic for VesselVersionMaintainerStartView.xaml</para>
    public partial class VesselVersionMaintainerStartView : UserControl
    {
        /// <summary>
        /// Builds the search area, toolbar and version grid.
        /// </summary>
        public VesselVersionMaintainerStartView()
        {
            InitializeComponent();
        }
    }
}
