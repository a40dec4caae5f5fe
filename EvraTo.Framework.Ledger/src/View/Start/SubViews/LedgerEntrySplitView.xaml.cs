/*
 * WPF code-behind for a sub-view user control whose only step in code is loading its XAML-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;


namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for LedgerEntrySplitView.xaml
    /// </summary>
    public partial class LedgerEntrySplitView : UserControl
    {

        public LedgerEntrySplitView()
        {
            // The XAML build step generates this method for the partial class, and skipping it
            // leaves the control empty.
            InitializeComponent();
        }

    

    }
}
