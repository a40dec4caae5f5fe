/*
 * Code-behind for the EntityPOOrder lookup view; it holds only a constructor that loads its
 * markup.
 */
using EvraTo.Framework.Common.Module.ViewModel.EntityPOOrderSearch;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Models.Search;
using Telerik.Windows.Controls;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Common.Module.View.EntityPOOrderSearch
{
    public partial class EntityPOOrderLookupView  
    {
        public EntityPOOrderLookupView()
        {
            // Without this call the view would show nothing, because its content is declared only
            // in markup.
            InitializeComponent();
        }
    }
}
