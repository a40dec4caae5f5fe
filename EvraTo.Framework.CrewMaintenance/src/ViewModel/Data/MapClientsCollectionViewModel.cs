/*
 * Editable collection of mapped-client view models whose refresh loads nothing, so refreshing adds
 * no items.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class MapClientsCollectionViewModel : BaseEditableCollection<CrewAppraisalFormMaappedClientViewModel>
    {
        public MapClientsCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }


        public override Task RefreshItems(CancellationToken token)
        {
            // The empty body runs on the thread pool. A token that is already cancelled makes the
            // returned task cancelled instead of completed.
            return Task.Run(() => 
            {

            }, token);
        }
    }
}
