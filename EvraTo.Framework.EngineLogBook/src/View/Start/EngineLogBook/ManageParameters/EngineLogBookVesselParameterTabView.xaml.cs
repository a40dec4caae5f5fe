/*
 * Code-behind for the vessel parameter tab user control; its constructor does nothing beyond
 * InitializeComponent, which builds the control's content from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.ManageParameters
{
    /// <summary>
    /// Interaction logic for EngineLogBookVesselParameterTabView.
    /// </summary>
    public partial class EngineLogBookVesselParameterTabView : UserControl
    {
        public EngineLogBookVesselParameterTabView()
        {
            InitializeComponent();
        }
    }
}
