/*
 * WPF user control that hosts the requisition wizard, with all layout in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for CreateRequisitionWizardView.xaml
    /// </summary>
    public partial class CreateRequisitionWizardView : UserControl
    {
        public CreateRequisitionWizardView()
        {
            // Builds the element tree from the XAML before any named element is used.
            InitializeComponent();
        }
    }
}
