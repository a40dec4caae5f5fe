/*
 * A user control whose content and behavior live entirely in its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs {
    /// <summary>
    /// Interaction logic for EditCylinderLoadPointDialogView.xaml
    /// </summary>
    public partial class EditCylinderLoadPointDialogView : UserControl {
        public EditCylinderLoadPointDialogView() {
            // Without this markup-loading call the control shows nothing.
            InitializeComponent();
        }
    }
}
