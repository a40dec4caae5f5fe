/*
 * Bare code-behind for a WPF user control; the constructor only loads the content described by the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for SideFilterView.xaml
    /// </summary>
    public partial class SideFilterView : UserControl
    {
        public SideFilterView()
        {
            // Without this call none of the named elements declared in XAML would exist.
            InitializeComponent();
        }
    }
}
