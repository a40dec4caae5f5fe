/*
 * User control with no code of its own beyond creating its elements from the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Reports
{
    /// <summary>
    /// GarbageWasteDetailsReportView
    /// </summary>
    public partial class GarbageWasteDetailsReportView : UserControl
    {
        public GarbageWasteDetailsReportView()
        {
            InitializeComponent();
        }
    }
}
