/*
 * Code-behind for a WPF user control that only loads its markup-defined layout when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.History
{
    public partial class VesselAuditTabView : UserControl
    {
        public VesselAuditTabView()
        {
            InitializeComponent();
        }
    }
}
