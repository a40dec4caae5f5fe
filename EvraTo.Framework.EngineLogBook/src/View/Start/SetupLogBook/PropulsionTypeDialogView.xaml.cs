/*
 * Code-behind for a user control that does nothing beyond loading its XAML markup when it is
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.SetupLogBook
{
    /// <summary>
    /// Interaction logic for PropulsionTypeDialogView.xaml
    /// </summary>
    public partial class PropulsionTypeDialogView : UserControl
    {
        public PropulsionTypeDialogView()
        {
            // Builds the elements declared in the paired XAML, so named elements stay unset until
            // this call returns.
            InitializeComponent();
        }
    }
}
