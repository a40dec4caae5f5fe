/*
 * Code-behind for a details user control; the constructor only loads its XAML markup and adds no
 * behaviour.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    /// <summary>
    /// Interaction logic for LocationDetailsView.xaml
    /// </summary>
    public partial class LocationDetailsView : UserControl
    {
        public LocationDetailsView()
        {
            InitializeComponent();
        }
    }
}
