/*
 * Holds the measuring-equipment rows for one vessel. Refresh fetches them through the vessel EUMRV
 * data service and wraps each one in a view model. Add and edit hand off to a navigation screen
 * along with the stored vessel id. Delete asks for confirmation, then either removes the selected
 * row or flags it. The vessel id given to the constructor is the only state these operations
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    public class MeasuringEquipmentsDetailsCollection : BaseEntityCollection<MeasuringEquipmentViewModel>
    {
        /// <summary>
        /// Set only in the constructor; used both to fetch the rows and as the vessel argument to
        /// every navigation call.
        /// </summary>
        private string _vesseld;
        public MeasuringEquipmentsDetailsCollection(INavigationContext context, string vesselId) : base(context)
        {
            _vesseld = vesselId;
        }

        protected async override Task Refresh(CancellationToken token)
        {
            // Releases the base class's current token before creating a new one, and the fetch
            // runs on that fresh token.
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();

            List<MeasuringEquipment> result = null;
            // RemoveIsBusy sits in finally, so the busy count drops again on success, on
            // cancellation and on any other exception.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.GetMeasuringEquipment(_vesseld, canceltoken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cancellation leaves result null, so an empty or cancelled fetch adds no rows.
            if (result != null && result.Any())
                AddRange(result.Select(x => new MeasuringEquipmentViewModel(x, NavigationContext)));
        }

        protected override void OnSelectedItemChanged()
        {
            // Raised on every selection change, so CanEdit and CanDelete are checked again for the
            // new row.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Returns a completed task at once, before the user answers. The callback acts on whatever
        /// SelectedItem is when the dialog closes.
        /// </summary>
        protected override Task ExecuteDelete(MeasuringEquipmentViewModel item)
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected measuring equipments details ?",
                            (buttonClick) =>
                            {
                                // The answer is nullable, and only an explicit true proceeds.
                                if (buttonClick.HasValue && buttonClick.Value)
                                {
                                    if (SelectedItem != null && SelectedItem.Entity != null)
                                    {
                                        // A row without an EmeId is removed outright. A row with
                                        // one stays in the list, marked IsDeleted.
                                        if (string.IsNullOrWhiteSpace(SelectedItem.Entity.EmeId))
                                        {
                                            this.Remove(SelectedItem);
                                        }
                                        else
                                        {
                                            SelectedItem.IsDeleted = true;
                                        }

                                        // For example, if rows A and B remain and A is flagged
                                        // deleted, B becomes selected. If none are left, the
                                        // selection is cleared.
                                        if (Items != null && Items.Any(x => !x.IsDeleted))
                                            this.SelectedItem = Items.FirstOrDefault(x => !x.IsDeleted);
                                        else
                                            this.SelectedItem = null;
                                    }

                                    // Runs after every confirmed answer, even when there was no
                                    // selection.
                                    this.OnSuppressNotificationChanged();
                                }
                            });


            return Task.FromResult<MeasuringEquipmentViewModel>(null);
        }

        protected override bool CanDelete()
        {
            // Edit uses the same test, so both commands need a selected row that has an entity.
            return SelectedItem != null && SelectedItem.Entity != null;
        }

        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditMeasuringEquipment(NavigationContext, _vesseld, false, true, null);
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null && SelectedItem.Entity != null;
        }


        protected override void ExecuteEdit(MeasuringEquipmentViewModel item)
        {
            if (SelectedItem != null)
            {
                // The screen receives a new MeasuringEquipment built field by field from the
                // selected entity, not the listed instance itself.
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditMeasuringEquipment(NavigationContext, _vesseld, true, SelectedItem.IsExistingRecord, new MeasuringEquipment
                {
                    AppliedToFactor = SelectedItem.Entity.AppliedToFactor,
                    AppliedToSource = SelectedItem.Entity.AppliedToSource,
                    EmeId = SelectedItem.Entity.EmeId,
                    EquipmentName = SelectedItem.Entity.EquipmentName,
                    IsDeleted = SelectedItem.Entity.IsDeleted,
                    OtherAppliedToSource = SelectedItem.Entity.OtherAppliedToSource,
                    TechnicalDescription = SelectedItem.Entity.TechnicalDescription,
                    VesId = SelectedItem.Entity.VesId
                });
            }
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return base.InitialiseContextMenu();
        }
    }
}
