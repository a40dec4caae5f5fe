/*
 * Code-behind for a WPF user control that holds no logic of its own and only builds its XAML
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ReplaceAccountCodesForFundRequestDialogView.xaml
    /// </summary>
    public partial class ReplaceAccountCodesForFundRequestDialogView : UserControl
    {
        public ReplaceAccountCodesForFundRequestDialogView()
        {
            // Loads the matching XAML markup into this control instance.
            InitializeComponent();
        }
    }
}
