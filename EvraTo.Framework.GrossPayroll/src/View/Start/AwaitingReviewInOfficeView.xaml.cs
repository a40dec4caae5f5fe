namespace EvraTo.Framework.GrossPayroll.View.Start
{
    /// <summary>
    /// Interaction logic for AwaitingReviewInOfficeView.xaml
    /// </summary>
    public partial class AwaitingReviewInOfficeView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AwaitingReviewInOfficeView"/> class.
        /// </summary>
        public AwaitingReviewInOfficeView()
        {
            // Builds the declared layout first; named controls and bindings from the XAML exist
            // only once this returns, so later constructor code must follow it.
            this.InitializeComponent();
        }
    }
}
