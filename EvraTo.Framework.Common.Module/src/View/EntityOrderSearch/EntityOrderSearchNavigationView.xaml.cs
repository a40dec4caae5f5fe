/*
 * Code-behind for the order search navigation view. It adds no members beyond the constructor.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.EntityOrderSearch;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Models.Search;
using Telerik.Windows.Controls.GridViewHierarchy;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.Common.Module.View.EntityOrderSearch

{
    /// <summary>
    /// Interaction logic for EntityOrderSearchNavigationView.xaml
    /// </summary>
    
    public partial class EntityOrderSearchNavigationView
    {
        public EntityOrderSearchNavigationView()
        {
            // Builds the view's content from markup, so code that needs the view's controls must
            // run after this call.
            InitializeComponent();
        }


    }
}
