/*
 * Report control with no code-behind logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Reports
{
    /// <summary>
    /// OilRecordBookForCargoWasteReportView
    /// </summary>
    public partial class OilRecordBookForCargoWasteReportView : UserControl
    {
        public OilRecordBookForCargoWasteReportView()
        {
            // Builds the XAML-declared elements; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
