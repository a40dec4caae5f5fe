/*
 * Code-behind for the maximised help view: it loads the markup and then, if no view model is
 * attached yet, resolves a VHelpViewModel from the application container and attaches it through
 * Shell.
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
    /// Interaction logic for VHelpMaximiseView.xaml
    /// </summary>
    public partial class VHelpMaximiseView
    {
        public VHelpMaximiseView()
        {
            InitializeComponent();
            
            // This check runs after InitializeComponent, so a view model attached while the markup
            // loads is kept and not replaced.
            if (Shell.GetViewModel(this) == null)
            {
                var vHelpViewModel = Bootstrapper.Instance.Container.Resolve<VHelpViewModel>();
                Shell.SetViewModel(this, vHelpViewModel);
            }


        }
    }
}
