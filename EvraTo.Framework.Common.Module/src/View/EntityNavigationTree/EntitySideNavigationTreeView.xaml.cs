/*
 * Code-behind for the side navigation tree view; it only loads its markup when constructed.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityNavigationTree
{
    public partial class EntitySideNavigationTreeView 
    {

        public EntitySideNavigationTreeView()
        {
            InitializeComponent();
        }

    }
}
