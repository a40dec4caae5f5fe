/*
 * WPF user control code-behind whose only work is loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Crew
{
    /// <summary>
    /// Interaction logic for CommonAddMemoDialogView.xaml
    /// </summary>
    public partial class CommonAddMemoDialogView : UserControl
    {
        #region - Initialisation -
        public CommonAddMemoDialogView()
        {
            // Builds the element tree from the paired XAML; without it the control stays empty.
            InitializeComponent();
        }

        #endregion
    }
}
