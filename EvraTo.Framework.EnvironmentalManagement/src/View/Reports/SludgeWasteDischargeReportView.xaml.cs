/*
 * Code-behind kept empty apart from the standard call that builds the control from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Reports
{
    /// <summary>
    /// SludgeWasteDischargeReportView
    /// </summary>
    public partial class SludgeWasteDischargeReportView : UserControl
    {
        public SludgeWasteDischargeReportView()
        {
            InitializeComponent();
        }
    }
}
