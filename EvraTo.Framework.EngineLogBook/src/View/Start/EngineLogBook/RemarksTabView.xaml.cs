/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    /// <summary>
    /// Interaction logic for RemarksTabView.xaml
    /// </summary>
    public partial class RemarksTabView : UserControl
    {
        public RemarksTabView()
        {
            // Must run first so that elements named in the XAML exist.
            InitializeComponent();
        }
    }
}
