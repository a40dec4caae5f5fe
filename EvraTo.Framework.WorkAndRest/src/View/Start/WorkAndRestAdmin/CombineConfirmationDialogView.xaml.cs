/*
 * A WPF user control with no logic of its own beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    public partial class CombineConfirmationDialogView : UserControl
    {
        public CombineConfirmationDialogView()
        {
            InitializeComponent();
        }
    }
}
