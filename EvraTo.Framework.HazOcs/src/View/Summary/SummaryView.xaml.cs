namespace EvraTo.Framework.HazOcs.View.Summary
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SummaryView.xaml
    /// </summary>
    public partial class SummaryView : UserControl
    {
        public SummaryView()
        {
            // The toolbar buttons and ContentPresenterDetails are null until this call loads the
            // markup.
            this.InitializeComponent();
        }
    }
}
