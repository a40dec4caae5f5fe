/*
 * WPF user control backed only by XAML; the constructor just builds the visual tree declared
 * there.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for InspectionTemplateAttachmentView.xaml
    /// </summary>
    public partial class InspectionTemplateAttachmentView : UserControl
    {
        public InspectionTemplateAttachmentView()
        {
            // Skipping this leaves the control blank.
            InitializeComponent();
        }
    }
}
