/*
 * Lists the e-permits linked to a source record and lets the user add or remove links. Refresh
 * loads the linked permits from the marine maintainer API, using SourceId and the association-type
 * list. AddPermits opens a dialog with the ids already linked, and the dialog returns its choices
 * through the AddEPermitItems callback. Each row's OnDeleted points to OnPermitDeleted, which
 * removes or flags the row, marks the collection dirty and raises OnChanged.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.EPermitMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class LinkedMaintainerEPermitsCollectionViewModel : BaseEntityCollection<LinkedEPermitMaintainerDetailResponseViewModel>
    {
        public LinkedMaintainerEPermitsCollectionViewModel(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// The new modifier hides the base member, so only delegates attached to this field run
        /// when this class invokes OnChanged; Cleanup clears it.
        /// </summary>
        public new Action OnChanged;
        private string _sourceId;
        private List<string> _associationTypeList;

        private RelayCommand _addPermitsCommand;
        public RelayCommand AddPermitsCommand => _addPermitsCommand ?? (_addPermitsCommand = new RelayCommand(AddPermits));

        /// <summary>
        /// Retrieves the e-permits linked to the source for the selected association types.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>

        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            // Nothing is loaded unless SourceId is non-blank and at least one association type is
            // set.
            if (!string.IsNullOrWhiteSpace(_sourceId) && _associationTypeList != null && _associationTypeList.Any())
            {
                var request = new LinkedEPermitMaintainerDetailRequest() { SourceId = _sourceId, VlkIdsAssociationTypeList = _associationTypeList };
                List <LinkedEPermitMaintainerDetailResponse> response = null;
                AddIsBusy();
                try
                {
                    // A cancellation is swallowed and leaves response null, so nothing is added;
                    // other exceptions propagate, and the finally block always releases the busy
                    // count.
                    response = await VMService.DataService.SSMarineMaintainerAPI.GetLinkedEPermitMaintainerDetails(request, token);

                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if ((response != null) && response.Any() && Items != null)
                {                            
                    // Results are appended, not swapped in, and every row is wired to
                    // OnPermitDeleted.
                    AddRange(response.Select(x => new LinkedEPermitMaintainerDetailResponseViewModel(x, NavigationContext)
                    {
                        OnDeleted = OnPermitDeleted
                    }));
                }
            }
        }

        /// <summary>
        /// Only the EPermitIds of rows not flagged deleted are sent as ExistingIds.
        /// </summary>
        private void AddPermits()
        {
            var existingReferences = new List<string>();

            if (Items != null && Items.Any())
                existingReferences.AddRange(Items.Where(x => !x.IsDeleted).Select(x => x.EPermitId).ToList());

            VMService.ModuleNavigationService.Common.NavigateToAddMaintainerEPermitsDialog(NavigationContext,
                new MarineMaintenanceParameter()
                {
                    ExistingIds = existingReferences,
                    AddLinkedEPermitItemAction = AddEPermitItems
                });
        }

        /// <summary>
        /// A null or empty list changes nothing; otherwise each permit becomes a new row built with
        /// the extra true flag, and OnChanged fires once per batch.
        /// </summary>
        private void AddEPermitItems(List<EPermitMaintainerResponse> linkedEPermits)
        {
            if (linkedEPermits != null && linkedEPermits.Any() && Items != null)
            {
                foreach (var linkedEPermit in linkedEPermits)
                {
                    var item = new LinkedEPermitMaintainerDetailResponseViewModel(new LinkedEPermitMaintainerDetailResponse()
                    {
                        EPermitName = linkedEPermit.EpmName,
                        EpermitStatus = linkedEPermit.VersionStatus,
                        EPermitId = linkedEPermit.EpmId                      
                        
                    }, NavigationContext, true) { OnDeleted = OnPermitDeleted };

                    Add(item);
                }

                OnChanged?.Invoke();
            }
        }

        /// <summary>
        /// A row with a blank MmaId is removed outright; one with an MmaId stays, flagged
        /// IsDeleted. A null argument still marks the collection changed.
        /// </summary>
        private void OnPermitDeleted(LinkedEPermitMaintainerDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (string.IsNullOrWhiteSpace(selectedItem.MmaId))
                    Remove(selectedItem);
                else
                    selectedItem.IsDeleted = true;
            }

            SetPermitsCount();
        }

        /// <summary>
        /// AddIsDirty is called only when the collection is not already dirty; OnChanged fires
        /// every time.
        /// </summary>
        private void SetPermitsCount()
        {
            if (!IsDirty)
                AddIsDirty();

            OnChanged?.Invoke();
        }

        public override void Cleanup()
        {
            if (OnChanged != null)
                OnChanged = null;

            _addPermitsCommand = null;
            base.Cleanup();
        }

        public string SourceId
        {
            get { return _sourceId; }
            // Setting the id raises a change but does not reload; Refresh reads it when run.
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }
    }
}
