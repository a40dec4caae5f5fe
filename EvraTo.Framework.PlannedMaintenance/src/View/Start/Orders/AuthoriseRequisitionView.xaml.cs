using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    /// <summary>
    /// Interaction logic for AuthoriseRequisitionView.xaml.
    /// </summary>
    public partial class AuthoriseRequisitionView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthoriseRequisitionView" /> class.
        /// </summary>
        public AuthoriseRequisitionView()
        {
            // Loads the note, comment checkbox, comment box and save and cancel buttons. Any setup
            // of these controls belongs after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
