/*
 * Code-behind for a WPF user control whose content comes from its XAML markup; it adds no logic of
 * its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// AdditionalOperationalProceduresAndGeneralRemarksView
    /// </summary>
    public partial class AdditionalOperationalProceduresAndGeneralRemarksView : UserControl
    {
        public AdditionalOperationalProceduresAndGeneralRemarksView()
        {
            // Loads the XAML-defined content; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
