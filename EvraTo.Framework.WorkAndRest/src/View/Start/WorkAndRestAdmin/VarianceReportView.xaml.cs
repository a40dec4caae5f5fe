/*
 * Code-behind for a WPF user control that adds no behaviour of its own beyond loading its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for VarianceReportView.xaml
    /// </summary>
    /// 
    public partial class VarianceReportView : UserControl
    {
        #region Constructor(s)

       
        public VarianceReportView()
        {
            // InitializeComponent builds the control from its XAML, so named elements only exist
            // after this call.
            InitializeComponent();
        }

        #endregion Constructor(s)
    }
}
