/*
 * Backs a WPF user control whose content comes from its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for GeneratorEngineRunningTargetView.xaml
    /// </summary>
    public partial class GeneratorEngineRunningTargetView : UserControl
    {
        public GeneratorEngineRunningTargetView()
        {
            // Loads that markup; named elements stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
