using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP {
    /// <summary>
    /// Interaction logic for AddSeempWithRemarkView.xaml
    /// </summary>
    public partial class AddSeempWithRemarkView : UserControl {
        #region Constructor
        /// <summary>
        ///   Initializes a new instance of the  <see cref="AddSeempWithRemarkView" /> class.
        /// </summary>
        public AddSeempWithRemarkView() {
            // Builds the reason box from XAML; TextBoxReason accepts returns, so a saved reason
            // can span several lines.
            InitializeComponent();
        }

        #endregion
    }
}
