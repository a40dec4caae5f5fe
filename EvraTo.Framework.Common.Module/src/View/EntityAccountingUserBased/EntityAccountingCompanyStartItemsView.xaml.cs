namespace EvraTo.Framework.Common.Module.View.EntityAccountingUserBased
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntityAccountingCompanyStartItemsView.xaml
    /// </summary>
    public partial class EntityAccountingCompanyStartItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityAccountingCompanyStartItemsView"/> class.
        /// </summary>
        public EntityAccountingCompanyStartItemsView()
        {
            // Builds the side list from XAML. ListBoxSideList and the header elements exist only
            // after this call.
            InitializeComponent();
        }
    }
}
