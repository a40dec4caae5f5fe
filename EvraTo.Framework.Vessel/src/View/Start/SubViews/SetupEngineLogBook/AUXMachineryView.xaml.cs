/*
 * WPF user control code-behind whose constructor just loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.SetupEngineLogBook
{
    /// <summary>
    /// Interaction logic for AUXMachineryView.xaml
    /// </summary>
    public partial class AUXMachineryView : UserControl
    {
        public AUXMachineryView()
        {
            // Without this call, the XAML-declared elements are never built.
            InitializeComponent();
        }
    }
}
