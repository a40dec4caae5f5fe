/*
 * User control whose layout is declared wholly in XAML; the code-behind has no members beyond the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOAwaitingApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalRWOTabView.xaml
    /// </summary>
    public partial class AwaitingApprovalRWOTabView : UserControl
    {
        public AwaitingApprovalRWOTabView()
        {
            // Loads the XAML markup and wires up its named elements.
            InitializeComponent();
        }
    }
}
