/*
 * WPF user control that adds no behaviour beyond building its XAML-declared element tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Screenings {
    
    /// <summary>
    /// ScreeningsAddEditView
    /// </summary>
    public partial class ScreeningsAddEditView : UserControl {
        
        public ScreeningsAddEditView() {
            // InitializeComponent must run first in the constructor, or named elements remain
            // null.
            InitializeComponent();
        }
    }
}
