/*
 * Code-behind for a WPF user control that only loads its paired XAML markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AdministrativeTools
{
    public partial class AdministrativeToolsNavigationView : UserControl
    {
        public AdministrativeToolsNavigationView()
        {
            InitializeComponent();
        }
    }
}
