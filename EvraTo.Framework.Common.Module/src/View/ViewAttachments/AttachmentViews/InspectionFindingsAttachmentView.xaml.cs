/*
 * Code-behind for an attachment view whose constructor only runs InitializeComponent to build its
 * markup; nothing else is defined.
 */
using System.Windows;

namespace EvraTo.Framework.Common.Module.View.ViewAttachments.AttachmentViews
{
    /// <summary>
    /// Interaction logic for InspectionFindingsAttachmentView.xaml
    /// </summary>
    public partial class InspectionFindingsAttachmentView 
    {
        public InspectionFindingsAttachmentView()
        {
            InitializeComponent();
        }
    }
}
