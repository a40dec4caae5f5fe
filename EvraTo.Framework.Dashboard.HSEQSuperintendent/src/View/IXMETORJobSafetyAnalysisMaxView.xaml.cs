/*
 * Code-behind for the Max job safety analysis view; its constructor only loads the XAML, and
 * ModuleInit exposes it by navigation key.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View
{
    /// <summary>
    /// Interaction logic for IXMETORJobSafetyAnalysisMaxView.xaml
    /// </summary>
    public partial class IXMETORJobSafetyAnalysisMaxView : UserControl
    {
        public IXMETORJobSafetyAnalysisMaxView()
        {
            InitializeComponent();
        }
    }
}
