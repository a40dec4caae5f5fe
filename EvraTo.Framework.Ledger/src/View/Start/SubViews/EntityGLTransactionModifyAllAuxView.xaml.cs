/*
 * WPF code-behind for a user control; its constructor only loads the content declared in the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for EntityGLTransactionModifyAllAuxView.xaml
    /// </summary>
    public partial class EntityGLTransactionModifyAllAuxView : UserControl
    {
        public EntityGLTransactionModifyAllAuxView()
        {
            // Elements named in the markup exist only after this call, so it must run first.
            InitializeComponent();
        }
    }
}
