/*
 * Code-behind for a WPF user control that adds no behaviour beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Crew
{
    /// <summary>
    /// Interaction logic for CommonCrewListExportToFidelioView.xaml
    /// </summary>
    public partial class CommonCrewListExportToFidelioView : UserControl
    {
        #region - Initialisation -
        public CommonCrewListExportToFidelioView()
        {

            // Creates the elements declared in the XAML, so they exist once construction ends.
            InitializeComponent();

        }
        #endregion
    }
}
