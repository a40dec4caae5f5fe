/*
 * WPF user control whose code-behind is empty apart from loading its XAML content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// AdditionalOperationalEventSummaryView
    /// </summary>
    public partial class AdditionalOperationalEventSummaryView : UserControl
    {
        public AdditionalOperationalEventSummaryView()
        {
            // Creates the child elements declared in the markup.
            InitializeComponent();
        }
    }
}
