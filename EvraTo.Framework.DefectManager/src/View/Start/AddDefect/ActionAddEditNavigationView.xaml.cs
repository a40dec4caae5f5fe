namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ActionAddEditNavigationView.xaml
    /// </summary>
    public partial class ActionAddEditNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionAddEditNavigationView"/> class.
        /// </summary>
        public ActionAddEditNavigationView()
        {
            // InitializeComponent builds the form from the XAML; named elements are null before
            // this call returns.
            this.InitializeComponent();
        }
    }
}
