/*
 * Code-behind for a WPF user control; construction consists only of loading the visual content
 * defined in markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    public partial class FreightOrderAttachmentsTabView : System.Windows.Controls.UserControl
    {
        public FreightOrderAttachmentsTabView()
        {
            InitializeComponent();
        }
    }
}
