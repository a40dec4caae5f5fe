using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    /// <summary>
    /// Interaction logic for AccidentOverviewView.xaml
    /// </summary>
    public partial class AccidentOverviewView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AccidentOverviewView"/> class.
        /// </summary>
        public AccidentOverviewView()
        {
            // Builds the controls declared in the XAML; the named fields stay null until this
            // runs, so any code using them must follow it.
            InitializeComponent();
        }

        #endregion
    }
}
