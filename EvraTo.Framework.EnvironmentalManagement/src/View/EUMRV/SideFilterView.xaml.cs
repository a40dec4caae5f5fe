/*
 * WPF user control code-behind that only loads its XAML layout when constructed and keeps no
 * state.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    /// <summary>
    /// Interaction logic for SideFilterView.xaml
    /// </summary>
    public partial class SideFilterView : UserControl
    {
        public SideFilterView()
        {
            InitializeComponent();
        }
    }
}
