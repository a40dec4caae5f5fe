using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start
{
    /// <summary>
    /// This class represents the view for rejecting defect
    /// </summary>
    public partial class RejectDefectView : UserControl
    {
        /// <summary>
        /// This class represents the constructor for <see cref="RejectDefectView"/>
        /// </summary>
        public RejectDefectView()
        {
            // InitializeComponent loads the markup and assigns the named fields such as
            // TextBoxComment and ButtonReject; those fields stay null until it runs.
            InitializeComponent();
        }
    }
}
