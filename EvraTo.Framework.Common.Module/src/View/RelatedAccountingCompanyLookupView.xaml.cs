/*
 * Code-behind for a WPF user control defined in markup; the class only loads that markup when an
 * instance is created.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for RelatedAccountingCompanyLookupView.xaml
    /// </summary>
    public partial class RelatedAccountingCompanyLookupView : UserControl
    {

        public RelatedAccountingCompanyLookupView()
        {
            // Loads the markup, creating the visual tree the control displays.
            InitializeComponent();
        }
    }
}
