/*
 * Backs a WPF user control whose constructor does nothing beyond loading its XAML markup, so
 * everything the control shows is declared in that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RoundWorkOrder
{
    /// <summary>
    /// Interaction logic for HdmRoundWOSummaryTabView.xaml
    /// </summary>
    public partial class HdmRoundWOSummaryTabView : UserControl
    {
        public HdmRoundWOSummaryTabView()
        {
            InitializeComponent();
        }
    }
}
