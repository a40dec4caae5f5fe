#region Using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for CBMReadingsTabView.xaml
    /// </summary>
    public partial class CBMReadingsTabView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CBMReadingsTabView"/> class.
        /// </summary>
        public CBMReadingsTabView()
        {
            // Builds a single content control that renders whatever summary object the DataContext
            // exposes.
            InitializeComponent();
        }

        #endregion
    }
}
