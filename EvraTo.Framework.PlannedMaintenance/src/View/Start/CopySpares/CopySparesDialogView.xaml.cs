/*
 * WPF user control whose code-behind does nothing but build the content declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CopySpares
{
    /// <summary>
    /// Interaction logic for CopySparesDialogView.xaml
    /// </summary>
    public partial class CopySparesDialogView : UserControl
    {
        public CopySparesDialogView()
        {
            // Named XAML elements stay null until this call has run.
            this.InitializeComponent(); 
        }
    }
}
