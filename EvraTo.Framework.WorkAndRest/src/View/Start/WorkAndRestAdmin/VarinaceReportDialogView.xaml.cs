/*
 * Code-behind for a WPF user control whose only work is building its visual tree from the matching
 * XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for VarinaceReportDialogView.xaml
    /// </summary>
    /// 
    public partial class VarinaceReportDialogView : UserControl
    {
        #region Constructor(s)


        public VarinaceReportDialogView()
        {
            // Any code added to this constructor must come after this call, which creates the
            // markup's elements.
            InitializeComponent();
        }

        #endregion Constructor(s)
    }
}
