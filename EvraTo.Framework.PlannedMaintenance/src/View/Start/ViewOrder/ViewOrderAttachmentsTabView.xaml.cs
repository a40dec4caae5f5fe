/*
 * WPF user control whose content and layout come entirely from its XAML markup; the code-behind
 * adds no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderAttachmentsTabView.xaml
    /// </summary>
    public partial class ViewOrderAttachmentsTabView : UserControl
    {
        public ViewOrderAttachmentsTabView()
        {
            // Loads the XAML markup, so its child elements exist only after this call.
            InitializeComponent();
        }
    }
}
