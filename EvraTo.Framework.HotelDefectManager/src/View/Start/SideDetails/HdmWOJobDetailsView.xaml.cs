/*
 * WPF user control whose visible content is declared only in XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    public partial class HdmWOJobDetailsView : UserControl
    {
        public HdmWOJobDetailsView()
        {
            // Must run first so the XAML-defined children exist.
            InitializeComponent();
        }
    }
}
