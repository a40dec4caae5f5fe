/*
 * Code-behind for an attachment view that only loads its XAML through InitializeComponent and has
 * no logic of its own.
 */
using System.Windows;

namespace EvraTo.Framework.Common.Module.View.ViewAttachments.AttachmentViews
{
    /// <summary>
    /// Interaction logic for ControlOfWorkAttachmentView.xaml
    /// </summary>
    public partial class ControlOfWorkAttachmentView
    {
        public ControlOfWorkAttachmentView()
        {
            InitializeComponent();
        }
    }
}
