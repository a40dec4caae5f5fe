/*
 * WPF user control whose code-behind only loads the element tree declared in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports {
    
    /// <summary>
    /// EditRatingsDialogView
    /// </summary>
    public partial class EditRatingsDialogView : UserControl {
        
        public EditRatingsDialogView() {
            // InitializeComponent builds the markup-defined controls; named elements stay null
            // until it runs.
            InitializeComponent();
        }
    }
}
