/*
 * Holds an editable collection of part search response view models and keeps a callback from its
 * owner until cleanup. RefreshItems loads nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    public partial class ServiceLineCollectionViewModel : EvraTo.Framework.Common.ViewModel.BaseEditableCollection<EntityPartSearchResponseViewModel>
    {

        public ServiceLineCollectionViewModel(Services.INavigationContext navigationContext, Action onItemChanged) : base(navigationContext)
        {
            _onUnitCostItemChanged = onItemChanged;
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Returns an already completed task, so awaiting callers continue at once.
            return Task.FromResult(0);
        }
        public override void Cleanup()
        {
            _onUnitCostItemChanged = null;
            base.Cleanup();
        }
    }
}
