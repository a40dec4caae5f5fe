/*
 * Code-behind for a WPF user control whose constructor only loads the content declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AttachmentsTabView.xaml
    /// </summary>
    public partial class AttachmentsTabView : UserControl
    {
        public AttachmentsTabView()
        {
            InitializeComponent();
        }
    }
}
