/*
 * Code-behind whose constructor only calls InitializeComponent, building the controls declared in
 * AddOrderLineView.xaml; this class adds no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddOrderLineView.xaml
    /// </summary>
    public partial class AddOrderLineView : UserControl
    {
        public AddOrderLineView()
        {
            InitializeComponent();
        }
    }
}
