/*
 * Constructing this tab loads its XAML and fills the pension, union-fee and contribution control
 * fields.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup
{
    public partial class ContributionsDetailsTabView
    {
        public ContributionsDetailsTabView()
        {
            InitializeComponent();
        }
    }
}
