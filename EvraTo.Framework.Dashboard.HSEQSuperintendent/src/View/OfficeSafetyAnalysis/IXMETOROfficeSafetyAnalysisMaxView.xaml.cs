/*
 * Code-behind for a WPF user control whose one step, InitializeComponent in the constructor,
 * builds the element tree declared in the paired XAML, with no added logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.OfficeSafetyAnalysis
{
    /// <summary>
    /// Interaction logic for IXMETOROfficeSafetyAnalysisMaxView.xaml
    /// </summary>
    public partial class IXMETOROfficeSafetyAnalysisMaxView : UserControl
    {
        #region Constructors
        public IXMETOROfficeSafetyAnalysisMaxView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
