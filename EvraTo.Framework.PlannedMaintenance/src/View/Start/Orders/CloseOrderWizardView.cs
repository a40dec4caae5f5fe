/*
 * The constructor only runs component initialization, so the view holds no state of its own.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class CloseOrderWizardView
    {
        public CloseOrderWizardView()
        {
            InitializeComponent();
        }
    }
}
