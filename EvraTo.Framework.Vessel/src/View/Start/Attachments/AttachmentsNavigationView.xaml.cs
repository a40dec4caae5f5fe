/*
 * Code-behind for the attachments navigation user control. Its constructor only calls
 * InitializeComponent, which loads the markup and wires up its named elements.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Vessel.ViewModels.Start.Attachments;

namespace EvraTo.Framework.Vessel.View.Start.Attachments
{
    /// <summary>
    /// Interaction logic for AttachmentsNavigationView.xaml
    /// </summary>
    public partial class AttachmentsNavigationView : UserControl
    {
        public AttachmentsNavigationView()
        {
            InitializeComponent();
        }
    }
}
