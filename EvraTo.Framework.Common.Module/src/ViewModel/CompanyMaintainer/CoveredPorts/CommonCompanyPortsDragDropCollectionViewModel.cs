/*
 * A drag-and-drop list of company port view models. Ports dropped on it or passed to MapItems are
 * added unless a port with the same PrtId is already listed; the list is then marked dirty and the
 * whole selection is handed to TransferItemsAction. Two loaders fill it from the purchasing data
 * service: one loads the available ports for the id set by SetPortIdParameter, and the other loads
 * a company's mapped ports. Each loader shows busy while it waits, ignores cancellation and adds
 * whatever comes back. Only the available-ports load raises OnDataLoadComplete, so
 * SetPortIdParameter must be called before it.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CoveredPorts
{
    using System.Collections;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Contracts.DtoClasses;
    public partial class CommonCompanyPortsDragDropCollectionViewModel : SpecialisedObservableCollection<CompanyPortsViewModel>, IDropTarget
    {
        public CommonCompanyPortsDragDropCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// MapItems calls this with the full selection it received, not just the ports it actually
        /// added. Cleanup clears it.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        /// <summary>
        /// Raised at the end of GetAvailablePortsListAsync even when the load was cancelled or
        /// returned no ports.
        /// </summary>
        public Action OnDataLoadComplete;
        private string _companyId;
        private string _portId;

        /// <summary>
        /// Sets the country whose ports the next available-ports load asks for.
        /// </summary>
        public void SetPortIdParameter(string portId)
        {
            _portId = portId;
        }

        /// <summary>
        /// Only company ports can be dropped here.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Null data is refused. One company port among other drag data is enough to allow the
            // drop, and MapItems ignores the rest.
            return data != null && data.OfType<CompanyPortsViewModel>().Any();
        }

        /// <summary>
        /// Dropped ports are mapped into the list.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        public void MapItems(IEnumerable  selectedPorts)
        {
            List<CompanyPortsViewModel>  result = selectedPorts.OfType<CompanyPortsViewModel>().ToList();
            foreach (var item in result)
            {
                // Each port is checked against Items after earlier ones are added. For example,
                // dropping A, B and B onto a list holding A adds B only once.
                bool anyAvailable = Items.Any(x => x.PrtId == item.PrtId);
                if (!anyAvailable)
                {
                    Add(item);
                }
                
            }

            // Runs even when every port was already present and nothing was added.
            AddIsDirty();
            if (TransferItemsAction != null)
            {
                TransferItemsAction(selectedPorts);
            }
        }
        public void UnMapselectedItems(IEnumerable selectedPorts)
        {
           List<CompanyPortsViewModel> result = selectedPorts.OfType<CompanyPortsViewModel>().ToList();
            // Items of other types are dropped by OfType. Nothing is marked dirty here and no
            // callback is raised.
            RemoveRange(result);
        }
        public async Task GetAvailablePortsListAsync()
        {
            List<CompanyPorts> data = null; 
            this.AddIsBusy();
            try
            {
                data = await VMService.DataService.PurchasingDataserviceAPI.GetAvailablePortsForCountry(_portId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                // Runs in finally, so the busy count is released even if the call throws. Any
                // exception other than cancellation then escapes, and OnDataLoadComplete is not
                // raised.
                this.RemoveIsBusy();
            }

            // A cancelled call leaves data null, so nothing is added.
            if (data != null && data.Any())
            {
                AddRange(data.Select(x => new CompanyPortsViewModel(x, this.NavigationContext, false)).ToList());
            }

           

            if (OnDataLoadComplete != null)
            {
                OnDataLoadComplete();
            }
        }
        public async Task GetMappedPortsListAsync()
        {
            List<CompanyPorts> data = null;
            this.AddIsBusy();
            try
            {
                data = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPorts(_companyId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // This loader raises no completion callback.
            if (data != null && data.Any())
            {
                AddRange(data.Select(x => new CompanyPortsViewModel(x, this.NavigationContext, false)).ToList());
            }

            
        }

        public override void Cleanup()
        {
            // Clearing the callback stops MapItems from calling back into the owner.
            // OnDataLoadComplete is left set.
            if (TransferItemsAction != null)
            {
                TransferItemsAction = null;
            }
            base.Cleanup();
        }
    }
}
