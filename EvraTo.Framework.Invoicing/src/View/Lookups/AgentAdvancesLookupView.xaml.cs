/*
 * Code-behind for a XAML lookup view; constructing it only loads its markup.
 */
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Invoicing.View.Lookups
{
    /// <summary>
    /// Interaction logic for AgentAdvancesLookupView.xaml
    /// </summary>
    public partial class AgentAdvancesLookupView
    {
        public AgentAdvancesLookupView()
        {
            // Loads the XAML-defined content, and named elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
