/*
 * Code-behind for the help view: it loads the markup, then attaches a VHelpViewModel resolved from
 * the application container, but only when Shell reports no view model on this view.
 */
using System.Windows;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Module.ViewModel.VHelp;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Resource;
using Unity;

namespace EvraTo.Framework.Common.Module.View.VHelp
{
    /// <summary>
    /// Interaction logic for VHelpView.xaml
    /// </summary>
    public partial class VHelpView 
    {
        public VHelpView()
        {
            InitializeComponent();

            // The check comes after InitializeComponent, so a view model attached during markup
            // loading is not overwritten by the resolved one.
            if (Shell.GetViewModel(this) == null)
            {
                var vHelpViewModel = Bootstrapper.Instance.Container.Resolve<VHelpViewModel>();
                Shell.SetViewModel(this, vHelpViewModel);
            }

        }
    }
}
