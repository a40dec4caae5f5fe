/*
 * Code-behind for a XAML-defined user control; its constructor only loads the markup, so layout
 * and bindings live in the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.ComparatorException
{
    /// <summary>
    /// Interaction logic for ComparatorExceptionNavigationView.xaml
    /// </summary>
    public partial class ComparatorExceptionNavigationView : UserControl
    {
        public ComparatorExceptionNavigationView()
        {
            // Must run first in the constructor, or the control shows no content.
            InitializeComponent();
        }
    }
}
