/*
 * WPF user control with no code-behind logic; its constructor only builds the XAML-defined visual
 * tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.VesselDetails
{
    public partial class ShipAndVerificationTabView : UserControl
    {
        public ShipAndVerificationTabView()
        {
            InitializeComponent();
        }    
    }
}
