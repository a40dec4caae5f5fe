/*
 * WPF user control whose constructor only loads its XAML, so its layout is defined there.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SupportingDocumentsEditView.xaml
    /// </summary>
    public partial class SupportingDocumentsEditView : UserControl
    {
        public SupportingDocumentsEditView()
        {
            // Creates the elements and bindings declared in the XAML markup.
            this.InitializeComponent(); 
        }
    }
}
