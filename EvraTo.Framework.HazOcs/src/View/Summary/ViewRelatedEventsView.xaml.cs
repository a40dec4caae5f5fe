/*
 * Code-behind for the related events control; the constructor loads the XAML and sets no data
 * context itself.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Summary
{
    /// <summary>
    /// Interaction logic for ViewRelatedEventsView.xaml
    /// </summary>
    public partial class ViewRelatedEventsView : UserControl
    {
        public ViewRelatedEventsView()
        {
            InitializeComponent();
        }
    }
}
