using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// EditCrewView is the view interface for the Work&Rest EditCrew dialog.
    /// </summary>
    public partial class EditCrewView : UserControl
    {
        #region Constructor(s)

        /// <summary>
        /// Creates an instance of EditCrewView.
        /// </summary>
        public EditCrewView()
        {
            // Must run first in the constructor; until it does, the text boxes, combo boxes, rank
            // lookup and date pickers named in the XAML are null.
            InitializeComponent();
        }

        #endregion Constructor(s)
    }
}
