/*
 * Code-behind for a WPF user control; it holds no state and only builds its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Eforms
{
    /// <summary>
    /// Interaction logic for EformPrintPreviewDialogView.xaml
    /// </summary>
    public partial class EformPrintPreviewDialogView : UserControl
    {
        #region Constructor

        public EformPrintPreviewDialogView()
        {
            // Loads the element tree defined in the markup.
            InitializeComponent();
        }
        #endregion
    }
}
