/*
 * WPF user control code-behind; its layout is declared in the paired XAML rather than in this
 * code.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ImageEditor;

namespace EvraTo.Framework.Inspection.View.Start.ImageViewer
{
    /// <summary>
    /// Interaction logic for ViewSectionPhotograph.xaml
    /// </summary>
    public partial class ViewSectionPhotograph : UserControl
    {
        public ViewSectionPhotograph()
        {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }
    }
}
