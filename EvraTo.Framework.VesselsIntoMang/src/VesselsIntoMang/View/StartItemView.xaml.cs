/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;
using Unity;
using EvraTo.Framework.VesselsIntoMang.ViewModel;

namespace EvraTo.Framework.VesselsIntoMang.View
{
    /// <summary>
    /// Interaction logic for StartItemView.xaml
    /// </summary>
    public partial class StartItemView : UserControl
    {
        public StartItemView()
        {
            InitializeComponent();
        }
    }
}
