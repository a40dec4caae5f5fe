/*
 * WPF code-behind for a UserControl that adds no logic of its own and only loads its paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// Interaction logic for ImportValidationsDialogView.xaml
    /// </summary>
    public partial class ImportValidationsDialogView : UserControl
    {
        #region Constructor
        public ImportValidationsDialogView()
        {
            // InitializeComponent is generated from the XAML and must run before any named element
            // of the control is used.
            InitializeComponent();
        }
        #endregion
    }
}
