/*
 * Code-behind holding no logic; the constructor loads the XAML that declares the control's
 * content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    /// <summary>
    /// Interaction logic for ExportToPdfAndExcelView.xaml
    /// </summary>
    public partial class ExportToPdfAndExcelView : UserControl
    {
        public ExportToPdfAndExcelView()
        {
            InitializeComponent();
        }
    }
}
