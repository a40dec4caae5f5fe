/*
 * WPF user control whose code-behind only builds its layout from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Crew
{
    /// <summary>
    /// Interaction logic for GetWorkingListTypeFromUserView.xaml
    /// </summary>
    public partial class GetWorkingListTypeFromUserView : UserControl
    {
        #region - Initialisation -
        public GetWorkingListTypeFromUserView()
        {
            // Loads the XAML markup into this control; skipping it leaves no visible content.
            InitializeComponent();
        }

        #endregion
    }
}
