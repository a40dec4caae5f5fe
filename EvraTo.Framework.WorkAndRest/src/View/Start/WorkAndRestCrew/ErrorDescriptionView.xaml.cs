namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// Interaction logic for ErrorDescriptionView.xaml
    /// </summary>
    public partial class ErrorDescriptionView
    {
        /// <summary>
        /// Layout only: the default message is docked above the error list in XAML.
        /// </summary>
        public ErrorDescriptionView()
        {
            InitializeComponent();
        }
    }
}
