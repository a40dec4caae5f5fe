/*
 * Code-behind for a WPF user control whose content is defined in its XAML markup and built when
 * the control is constructed.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CleaningOfCargoTanksView.xaml
    /// </summary>
    public partial class CleaningOfCargoTanksView : UserControl
    {
        public CleaningOfCargoTanksView()
        {
            // Loads the XAML-defined child controls; without this call the control would show
            // nothing.
            InitializeComponent();
        }
    }
}
