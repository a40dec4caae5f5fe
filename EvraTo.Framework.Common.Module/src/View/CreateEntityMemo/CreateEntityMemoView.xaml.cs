/*
 * WPF code-behind for the create-entity-memo view; it adds only a constructor that loads the
 * view's markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Models.Search;
using Telerik.Windows.Controls.GridView;
using System.Windows;

namespace EvraTo.Framework.Common.Module.View.CreateEntityMemo
{
    /// <summary>
    /// Interaction logic for CreateEntityMemoView.xaml
    /// </summary>
    public partial class CreateEntityMemoView
    {
        public CreateEntityMemoView()
        {
            // Loads the markup so that named elements exist before any caller touches them.
            InitializeComponent();
        }
    }
}
