/*
 * Code-behind for a WPF user control; the class adds no logic beyond loading its XAML markup.
 */
namespace EvraTo.Framework.Common.Module.View.CommonCloseDefectWorkOrder
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CloseDefectCorrectiveActionTabView.xaml
    /// </summary>
    public partial class CloseDefectCorrectiveActionTabView : UserControl
    {
        #region Constructors

        public CloseDefectCorrectiveActionTabView()
        {
            // Loads the markup; without this call the control would show none of its declared
            // content.
            this.InitializeComponent();
        }

        #endregion
    }
}
