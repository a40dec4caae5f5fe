/*
 * A WPF user control defined in XAML, whose code-behind consists only of a constructor that loads
 * that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for CreateEntRecurringJournalsDialogView.xaml
    /// </summary>
    public partial class CreateEntRecurringJournalsDialogView : UserControl
    {
        #region Constructor

        public CreateEntRecurringJournalsDialogView()
        {
            // Builds the elements declared in the markup, so it must come before anything touches
            // them.
            InitializeComponent();
        }
        #endregion
    }
}
