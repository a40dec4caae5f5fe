/*
 * A WPF user control whose code-behind only loads the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer
{
    public partial class CopyComplianceTemplateDialogView : UserControl
    {
        public CopyComplianceTemplateDialogView()
        {
            // Creates the elements declared in the XAML, so these exist only after this call.
            InitializeComponent();
        }
    }
}
