/*
 * WPF user-control code-behind; all visible content comes from its XAML, which the constructor
 * loads.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Controls.Behavior;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for FundRequestJournalDialogView.xaml.
    /// </summary>
    public partial class FundRequestJournalDialogView : UserControl
    {
        public FundRequestJournalDialogView()
        {
            // Parses the paired markup and attaches the resulting element tree to this control.
            this.InitializeComponent();
        }
    }
}
