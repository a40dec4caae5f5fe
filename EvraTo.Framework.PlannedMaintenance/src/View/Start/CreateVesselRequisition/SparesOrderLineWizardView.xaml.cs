using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SparesOrderLineWizardView.xaml
    /// </summary>
    public partial class SparesOrderLineWizardView : UserControl
    {
        /// <summary>
        /// The base constructor for initializing the view component
        /// </summary>
        public SparesOrderLineWizardView()
        {
            // Builds the order line wizard from its XAML. This file adds no other behaviour to the
            // view.
            InitializeComponent();
        }
    }
}
