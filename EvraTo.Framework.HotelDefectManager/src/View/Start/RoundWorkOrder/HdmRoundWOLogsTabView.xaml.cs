/*
 * Backs a WPF user control whose only setup is loading its XAML markup when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RoundWorkOrder
{
    /// <summary>
    /// Interaction logic for HdmRoundWOLogsTabView.xaml
    /// </summary>
    public partial class HdmRoundWOLogsTabView : UserControl
    {
        public HdmRoundWOLogsTabView()
        {
            InitializeComponent();
        }
    }
}
