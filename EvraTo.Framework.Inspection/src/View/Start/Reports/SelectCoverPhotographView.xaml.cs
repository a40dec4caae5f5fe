using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for SelectCoverPhotographView.xaml
    /// </summary>
    public partial class SelectCoverPhotographView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="SelectCoverPhotographView"/> class.
        /// </summary>
        public SelectCoverPhotographView()
        {
            // The toolbar, photo content control and save and cancel buttons are created from the
            // XAML here and are null before it runs.
            this.InitializeComponent();
        }

        #endregion
    }
}
