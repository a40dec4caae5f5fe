/*
 * Code-behind for a WPF user control that only loads its XAML-defined content on construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for DefectReportDetailAttachmentSubTabView.xaml
    /// </summary>
    public partial class DefectReportDetailAttachmentSubTabView : UserControl
    {
        public DefectReportDetailAttachmentSubTabView()
        {
            // Parses the markup and attaches it to this control.
            InitializeComponent();
        }
    }
}
