/*
 * Code-behind for a WPF user control; its constructor only builds the element tree declared in the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for AwaitingShortListedLibraryUpdateTabView.xaml
    /// </summary>
    public partial class AwaitingShortListedLibraryUpdateTabView : UserControl
    {
        #region Constructors

        public AwaitingShortListedLibraryUpdateTabView()
        {
            // Without this call the control renders empty and its named XAML elements stay null.
            InitializeComponent();
        }

        #endregion
    }
}
