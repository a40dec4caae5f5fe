/*
 * Code-behind for a WPF user control that only loads its XAML when constructed.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    public partial class TechnicalManagementView : UserControl
    {
        public TechnicalManagementView()
        {
            // Creates the elements declared in the markup.
            InitializeComponent();
        }
    }
}
