/*
 * Code-behind for a WPF user control that builds its XAML-defined layout in the constructor
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    /// <summary>
    /// Interaction logic for EngineLogBookParameterDetailsView.xaml
    /// </summary>
    public partial class EngineLogBookParameterDetailsView : UserControl
    {
        public EngineLogBookParameterDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
