/*
 * A user control that carries no logic in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Reports
{
    /// <summary>
    /// OzoneDepletingSubstancesReportView
    /// </summary>
    public partial class OzoneDepletingSubstancesReportView : UserControl
    {
        public OzoneDepletingSubstancesReportView()
        {
            // Creates the elements defined in its XAML markup.
            InitializeComponent();
        }
    }
}
