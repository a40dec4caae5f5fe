using System.Windows.Controls;
using System.CodeDom.Compiler;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for ViewSeniorCrewListDialogView.xaml
    /// </summary>
    public partial class ViewSeniorCrewListDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSeniorCrewListDialogView"/> class.
        /// </summary>
        public ViewSeniorCrewListDialogView()
        {
            // Builds the crew grid and its rank and name columns from the XAML; code that touches
            // GridViewCrewList before this call would find it null.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
