/*
 * Code-behind for a user control; the constructor only loads the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign
{
    public partial class HSEQDrillsAndCampaignActivitiesView : UserControl
    {
        public HSEQDrillsAndCampaignActivitiesView()
        {
            InitializeComponent();
        }
    }
}
