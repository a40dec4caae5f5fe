/*
 * Code-behind for a WPF user control, holding only a constructor that loads its XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    public partial class SeafarerDeclarationComplianceDetailsView : UserControl
    {
        public SeafarerDeclarationComplianceDetailsView()
        {
            // Builds the visual content from markup and connects its named elements.
            InitializeComponent();
        }
    }
}
