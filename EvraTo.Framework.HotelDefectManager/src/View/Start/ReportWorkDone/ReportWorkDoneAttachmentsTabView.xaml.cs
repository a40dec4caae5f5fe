/*
 * WPF user control code-behind whose constructor only loads the XAML-defined content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone
{
    public partial class ReportWorkDoneAttachmentsTabView : UserControl
    {
        public ReportWorkDoneAttachmentsTabView()
        {
            InitializeComponent();
        }
    }
}
