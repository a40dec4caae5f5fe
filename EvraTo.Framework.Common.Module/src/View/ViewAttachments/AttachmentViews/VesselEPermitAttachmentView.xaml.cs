/*
 * Code-behind for an attachment view that only calls InitializeComponent to build its XAML and has
 * no handlers or state.
 */
using System.Windows;

namespace EvraTo.Framework.Common.Module.View.ViewAttachments.AttachmentViews
{
    /// <summary>
    /// Interaction logic for VesselEPermitAttachmentView.xaml
    /// </summary>
    public partial class VesselEPermitAttachmentView 
    {
        public VesselEPermitAttachmentView()
        {
            InitializeComponent();
        }
    }
}
