/*
 * Holds the hazard/occurrence links of one defect work order as a list of row view models. The
 * list always ends with a separate "add" row. Refresh loads the links from the vessel PMS service
 * when both ids are set. The link command opens a selection dialog, whose callback adds the chosen
 * rows. Each row's OnDeleted callback flags that row as deleted instead of removing it. Every add,
 * delete or reload recomputes LinkedHazoccCount and raises OnRefreshComplete; user edits also mark
 * the collection dirty and raise OnChanged.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.LinkHazocc;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>
    /// This is main DefectHazoccCollectionViewModel class
    /// </summary>
    public class DefectHazoccCollectionViewModel : BaseEntityCollection<HazoccLinkResponseViewModel>
    {
        #region Member Variables
        /// <summary>
        /// Raised at the end of Refresh and again on every LinkedHazoccCount assignment, so
        /// subscribers may be called more than once per reload.
        /// </summary>
        public Action OnRefreshComplete;
        /// <summary>
        /// Raised after the user adds or deletes links, once the collection has been marked dirty.
        /// </summary>
        public Action OnChanged;
        private string _vesselId;
        private string _defectWorkOrderId;
        private int _linkedHazoccCount;
        private RelayCommand _linkHazOccCommand;
        #endregion

        public int LinkedHazoccCount
        {
            get { return _linkedHazoccCount; }
            // The notification fires even when the value is unchanged, because
            // SetLinkedHazoccCount assigns the count on every recount.
            set
            {
                Set(() => LinkedHazoccCount, ref _linkedHazoccCount, value);
                OnRefreshComplete?.Invoke();
            }
        }

        public RelayCommand LinkHazOccCommand => _linkHazOccCommand ?? (_linkHazOccCommand = new RelayCommand(LinkHazOcc));

        #region Constructor
        /// <summary>
        /// The work order id comes before the vessel id here; the insurance claims collection takes
        /// them in the opposite order.
        /// </summary>
        public DefectHazoccCollectionViewModel(INavigationContext context, string dwoId, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            _defectWorkOrderId = dwoId;
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// To fetch DWO Linked Hazocc detail
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<HazoccLinkResponse> response = null;
            try
            {
                AddIsBusy();
                // With either id blank, no request is made and the response stays null, but the
                // add row, the count and the notification still follow.
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    var request = new LinkedHazoccListRequest
                    {
                        VesselId = _vesselId,
                        RelatedToId = _defectWorkOrderId,
                        RelatedEntity = (VesselModuleAssociationTable)VesselTable.IncidentsManager,
                        VlkAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectWorkOrderHazard)
                    };
                    // A cancelled request is swallowed below and leaves the response null; the
                    // finally block keeps the busy counter balanced on every path.
                    response = await VMService.DataService.VesselPMSService.GetLinkedHazoccDefectDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each loaded row gets OnHazoccDeleted so that its delete action reaches this
            // collection.
            if (response != null && response.Any())
                AddRange((from x in response
                          select new HazoccLinkResponseViewModel(x, NavigationContext)
                          {
                              OnDeleted = OnHazoccDeleted
                          }).ToList());

            // Runs after AddRange so the add row ends up last, even when nothing was loaded.
            InsertAddButton();
            SetLinkedHazoccCount();
            OnRefreshComplete?.Invoke();
        }

        /// <summary>
        /// Occurs when an items range of the <see cref="BaseEntityCollection{T}" /> changed.
        /// </summary>
        protected override void OnCollectionRangeChanged(System.Collections.Specialized.NotifyCollectionChangedAction action,
                                         List<HazoccLinkResponseViewModel> items)
        {
            // Re-appends the add row after every range change and then recounts, before the base
            // class handles the change.
            InsertAddButton();
            SetLinkedHazoccCount();
            base.OnCollectionRangeChanged(action, items);
        }
        #endregion

        #region Private Methods
        private void LinkHazOcc()
        {
            // The dialog gets the Identifier of every current row, or null when the list is empty,
            // and AddLinkedHazoccs as its callback. IsFinalSave is false, so the result comes back
            // here instead of being saved by the dialog.
            var LinkHazoccParam = new LinkHazoccParameter
            {
                ParentId = ID,
                LinkHazoccIds = Items != null && Items.Any() ? Items.Select(x => x.Identifier).ToList() : null,
                Request = new LinkHazzocRequest
                {
                    AssociationType = VesselModuleAssociationType.DefectWorkOrderHazard,
                    RelatedEntity = (VesselModuleAssociationTable)VesselTable.DefectWorkOrders,
                    SourceEntity = (VesselModuleAssociationTable)VesselTable.IncidentsManager,
                    SourceId = _defectWorkOrderId,
                    VesselId = _vesselId
                },
                IsFinalSave = false,
                SelectedHazoccsToLink = AddLinkedHazoccs
            };
            VMService.ModuleNavigationService.Common.NavigateLinkHazoccDialogView(NavigationContext, LinkHazoccParam);
        }

        private void OnHazoccDeleted(HazoccLinkResponseViewModel selectedItem)
        {
            // Deletion is a flag only; the row stays in Items and is left out of the count.
            if (selectedItem != null)
                selectedItem.IsDeleted = true;

            // Marks the collection dirty only once, however many rows are deleted.
            if (!IsDirty)
                AddIsDirty();

            SetLinkedHazoccCount();
            OnChanged?.Invoke();
        }

        public void SetLinkedHazoccCount()
        {
            // The add row is never flagged deleted, so once it is inserted this branch is taken
            // and the real count comes from the line below.
            if (Items != null && Items.Any(x => !x.IsDeleted))
            {
                // Example: two loaded links, one deleted, plus the add row give a count of 1.
                LinkedHazoccCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted && !x.IsAddButton) : 0;
            }
            else
            {
                LinkedHazoccCount = 0;
            }
        }

        private void InsertAddButton()
        {
            if (Items != null)
            {
                // Removing the existing add row before adding a new one keeps exactly one add row,
                // always at the end.
                Items.Remove(Items.FirstOrDefault(x => x.IsAddButton));
                // Built from an empty response, this row is a placeholder, and its IsAddButton
                // flag keeps it out of the count.
                Items.Add(new HazoccLinkResponseViewModel(new HazoccLinkResponse(), NavigationContext, false)
                {
                    IsAddButton = true,
                    IsDeleted = false
                });
            }
        }

        private void AddLinkedHazoccs(IEnumerable<HazoccLinkResponseViewModel> selectedHazoccs)
        {
            if (selectedHazoccs != null && selectedHazoccs.Any())
            {
                foreach (var item in selectedHazoccs)
                    item.OnDeleted = OnHazoccDeleted;

                // Rows in the Incidents category are dropped from the selection with an
                // information alert telling the user to link off-hire incidents from the repair
                // job details tab.
                if (selectedHazoccs.Any(x => x.CategoryId == (EnumsHelper.GetKeyValue(HazOccReportCodes.Incidents))))
                {
                    selectedHazoccs = selectedHazoccs.Where(x => x.CategoryId != (EnumsHelper.GetKeyValue(HazOccReportCodes.Incidents)));
                    VMService.DialogService.AlertOnUI(MessageType.Information, @"Link Offhire incident from Repair job details tab.");
                }

                // After filtering, the selection may be empty, for example when every chosen row
                // was an incident.
                if (selectedHazoccs != null && selectedHazoccs.Any())
                    AddRange(selectedHazoccs);
            }

            // Marks the collection dirty and raises OnChanged even when the dialog returned
            // nothing.
            if (!IsDirty)
                AddIsDirty();

            OnChanged?.Invoke();
        }

        /// <summary>
        /// Public entry that works like AddLinkedHazoccs but applies no category filter, so
        /// incident rows are added as given.
        /// </summary>
        public void AddLinkedOffhireIncident(IEnumerable<HazoccLinkResponseViewModel> selectedHazoccs)
        {
            if (selectedHazoccs != null && selectedHazoccs.Any())
            {
                foreach (var item in selectedHazoccs)
                    item.OnDeleted = OnHazoccDeleted;

                if (selectedHazoccs != null && selectedHazoccs.Any())
                    AddRange(selectedHazoccs);
            }

            if (!IsDirty)
                AddIsDirty();

            OnChanged?.Invoke();
        }
        #endregion

        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
                OnRefreshComplete = null;

            if (OnChanged != null)
                OnChanged = null;

            // Clearing the field makes the command getter build a new RelayCommand if it is used
            // again after cleanup.
            _linkHazOccCommand = null;
            base.Cleanup();
        }

    }
}
