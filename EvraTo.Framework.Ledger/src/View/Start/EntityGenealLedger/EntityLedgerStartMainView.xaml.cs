/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-defined content.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntityGenealLedger
{
    public partial class EntityLedgerStartMainView : UserControl
    {
        public EntityLedgerStartMainView()
        {
            InitializeComponent();
        }
    }
}
