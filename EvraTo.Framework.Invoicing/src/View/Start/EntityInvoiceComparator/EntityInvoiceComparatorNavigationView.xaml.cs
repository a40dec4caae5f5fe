/*
 * Code-behind for a WPF user control with no logic beyond building its XAML-defined content.
 */
using Unity;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Interaction logic for EntityInvoiceComparatorNavigationView.xaml
    /// </summary>
    public partial class EntityInvoiceComparatorNavigationView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EntityInvoiceComparatorNavigationView()
        {
            // Loads the compiled XAML markup, and named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
