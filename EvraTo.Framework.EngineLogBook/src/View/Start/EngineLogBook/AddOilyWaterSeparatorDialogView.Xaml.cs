/*
 * WPF user control code-behind; construction only loads the paired XAML, and the class adds no
 * further behavior.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    /// <summary>
    /// Interaction logic for AddOilyWaterSeparatorDialogView.xaml
    /// </summary>
    public partial class AddOilyWaterSeparatorDialogView: UserControl
    {
        #region Constructor
        public AddOilyWaterSeparatorDialogView()
        {
            // Named elements from the markup are unset until this call returns.
            InitializeComponent();
        }
        #endregion
    }
}
