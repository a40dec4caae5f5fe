/*
 * Code-behind for a user control whose constructor only loads its XAML markup through
 * InitializeComponent.
 */
namespace EvraTo.Framework.OperationalRiskAnalyzer.View.Start
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ClientUnderfundingView.xaml
    /// </summary>
    public partial class ClientUnderfundingView : UserControl
    {
        public ClientUnderfundingView()
        {
            this.InitializeComponent();
        }
    }
}
