/*
 * WPF code-behind for a user control whose class holds only a constructor; the layout and controls
 * it shows are defined in the matching XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using CommonServiceLocator;
using Unity;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for EntityLedgerEntrySplitView.xaml
    /// </summary>
    public partial class EntityLedgerEntrySplitView : UserControl
    {
        public EntityLedgerEntrySplitView()
        {
            // Loads the XAML content into this instance; any code added here must come after this
            // call to reach named elements.
            InitializeComponent();
        }
    }
}
