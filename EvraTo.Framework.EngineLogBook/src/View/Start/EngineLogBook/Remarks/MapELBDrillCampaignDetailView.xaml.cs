/*
 * Code-behind for a WPF user control; everything it displays is declared in the accompanying XAML
 * file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.Remarks
{
    /// <summary>
    /// Interaction logic for MapELBDrillCampaignDetailView.xaml
    /// </summary>
    public partial class MapELBDrillCampaignDetailView : UserControl
    {
        public MapELBDrillCampaignDetailView()
        {
            // Parses the XAML and assigns named element fields; removing it leaves the control
            // empty.
            InitializeComponent();
        }
    }
}
