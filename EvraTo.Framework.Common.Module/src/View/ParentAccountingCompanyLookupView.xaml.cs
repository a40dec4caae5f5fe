/*
 * Code-behind for a WPF user control defined by its markup; the class adds no logic beyond loading
 * that markup when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Common.Module.View
{   
    /// <summary>
    /// Interaction logic for ParentAccountingCompanyLookupView.xaml
    /// </summary>
    public partial class ParentAccountingCompanyLookupView : UserControl
    {
       
        public ParentAccountingCompanyLookupView()
        {
            // Builds the visual tree from the markup; any later constructor code must follow this
            // call.
            InitializeComponent();                        
        }
    }
}
