/*
 * Code-behind for the wizard step control for selecting cabins; all layout and bindings live in
 * its XAML, loaded by the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.CopyMultipleComponents
{
    /// <summary>
    /// Interaction logic for SelectCabinsWizardStepView.xaml
    /// </summary>
    public partial class SelectCabinsWizardStepView : UserControl
    {
        public SelectCabinsWizardStepView()
        {
            InitializeComponent();
        }
    }
}
