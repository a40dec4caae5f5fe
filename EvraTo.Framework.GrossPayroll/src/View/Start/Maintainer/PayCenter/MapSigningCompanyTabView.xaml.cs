/*
 * Code-behind for a WPF user control that just loads its paired XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayCenter
{
    /// <summary>
    /// Interaction logic for MapSigningCompanyTabView.xaml
    /// </summary>
    public partial class MapSigningCompanyTabView : UserControl
    {
        public MapSigningCompanyTabView()
        {
            // Builds the element tree from markup; named elements are null before this call.
            InitializeComponent();
        }
    }
}
