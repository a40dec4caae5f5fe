/*
 * WPF user control code-behind; constructing it only loads the XAML content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RoundWorkOrder
{
    public partial class HmmRoundsEditRwdNavigationView : UserControl
    {
        public HmmRoundsEditRwdNavigationView()
        {
            InitializeComponent();
        }
    }
}
