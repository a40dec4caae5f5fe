using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        /// <summary>
        /// Root view registered as InsuranceStartView; it needs no code-behind logic.
        /// </summary>
        public StartView()
        {
            this.InitializeComponent();
        }
    }
}
