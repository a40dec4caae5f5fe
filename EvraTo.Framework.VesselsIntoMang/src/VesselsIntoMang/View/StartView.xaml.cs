/*
 * Code-behind for the start WPF user control that ModuleInit registers with StartViewModel; its
 * constructor only loads the XAML layout.
 */
using System.Windows.Controls;
using Unity;
using EvraTo.Framework.VesselsIntoMang.ViewModel;


namespace EvraTo.Framework.VesselsIntoMang.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
        }
    }
}
