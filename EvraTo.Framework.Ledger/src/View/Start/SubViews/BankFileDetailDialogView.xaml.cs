/*
 * Builds a WPF user control whose content and behaviour come entirely from its paired XAML markup;
 * the code-behind adds no state, handlers or methods of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using CommonServiceLocator;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Resource.Controls.Behavior;
using EvraTo.Framework.Resource.Controls.Common;
using EvraTo.Framework.Resource.Controls.Dialog;
using EvraTo.Framework.Resource.Implementation;
using EvraTo.Contracts;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for BankFileDetailDialogView.xaml
    /// </summary>
    public partial class BankFileDetailDialogView : UserControl
    {
        public BankFileDetailDialogView()
        {
            // Loads the markup and creates its elements; skipping this call would leave the
            // control empty.
            InitializeComponent();
        }
    }
}
