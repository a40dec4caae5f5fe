/*
 * Plain WPF user control whose constructor only loads its markup, so layout and bindings live
 * there.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for AdhocJobLinksView.xaml
    /// </summary>
    public partial class AdhocJobLinksView : UserControl
    {
        #region Public Constructor
        public AdhocJobLinksView()
        {
            // Builds the element tree from the XAML before the control is used.
            InitializeComponent();
        }
        #endregion Public Constructor
    }
}
