/*
 * Backs a WPF user control; constructing it loads its XAML markup and sets up nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RoundWorkOrder
{
    /// <summary>
    /// Interaction logic for HdmViewRoundWODialogView.xaml
    /// </summary>
    public partial class HdmViewRoundWODialogView : UserControl
    {
        public HdmViewRoundWODialogView()
        {
            InitializeComponent();
        }
    }
}
