/*
 * Code-behind for a WPF user control whose layout and bindings live in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for DefectLinkTabView.xaml
    /// </summary>
    public partial class DefectLinkTabView : UserControl
    {
        public DefectLinkTabView()
        {
            // This must run first so that the named XAML elements exist.
            InitializeComponent();
        }
    }
}
