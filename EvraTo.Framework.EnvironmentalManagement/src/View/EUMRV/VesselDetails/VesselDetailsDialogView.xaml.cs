/*
 * WPF user control that only loads its XAML markup on construction; it adds no behavior in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.VesselDetails
{
    public partial class VesselDetailsDialogView : UserControl
    {
        public VesselDetailsDialogView()
        {
            InitializeComponent();            
        }
    }
}
