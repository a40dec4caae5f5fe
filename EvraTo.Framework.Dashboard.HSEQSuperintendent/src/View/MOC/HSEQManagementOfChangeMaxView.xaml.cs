/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, which loads
 * the markup-defined element tree; it adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.MOC
{
    /// <summary>
    /// Interaction logic for HSEQManagementOfChangeMaxView.xaml
    /// </summary>
    public partial class HSEQManagementOfChangeMaxView : UserControl
    {
        #region Constructors
        public HSEQManagementOfChangeMaxView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
