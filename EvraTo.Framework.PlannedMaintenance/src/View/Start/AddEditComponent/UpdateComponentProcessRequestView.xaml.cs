using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Update Component Process Request view
    /// </summary>
    public partial class UpdateComponentProcessRequestView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateComponentProcessRequestView"/> class.
        /// </summary>
        public UpdateComponentProcessRequestView()
        {
            // Creates the old, requested and approved value groups declared in the markup.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
