/*
 * Lists the emission sources of one vessel, loaded through VesselEUMRVService, and sends add and
 * edit requests to the navigation service with the vessel id fixed at construction. Deleting never
 * calls a service: after the user confirms, a row that has no EasId is dropped from the list, a
 * row that has one is flagged IsDeleted, and the selection moves to the first row that is not
 * flagged. Changing the selection re-raises can-execute on the Add and Edit commands, so their
 * enabled state follows CanEdit and the base rules.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    public class EmissionSourceDetailsCollection : BaseEntityCollection<EmissionSourceDetailsViewModel>
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; it is the vessel id used both for
        /// loading and in every navigation call.
        /// </summary>
        private string _vesseld;
        public EmissionSourceDetailsCollection(INavigationContext context, string vesselId) : base(context)
        {
            _vesseld = vesselId;
        }

        /// <summary>
        /// The passed-in token is not used: the previous current token is released and a fresh one
        /// is made for the service call. The busy counter is decremented in finally, so it stays
        /// balanced when the call is cancelled or throws. A cancelled load leaves result null, so
        /// nothing is added. This method only appends rows to Items and removes none.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();
            List<EmissionSourceDetails> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.GetEmissionSources(_vesseld, canceltoken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                AddRange(result.Select(x => new EmissionSourceDetailsViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Command state is refreshed before the base handler runs, so an Edit button bound to
        /// CanEdit becomes enabled as soon as SelectedItem is non-null.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void ExecuteAdd()
        {
            // Add passes null in place of an entity, along with the same vessel id.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEmissionSourceDetails(NavigationContext, _vesseld, false, true, null);
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// The item argument is ignored; the method works from SelectedItem. It builds a new
        /// EmissionSourceDetails with the same field values, so setting properties on the object
        /// sent to the edit view does not change the listed entity. Any reference-typed values are
        /// still shared. SelectedItem.IsExistingRecord is passed through to the view.
        /// </summary>
        protected override void ExecuteEdit(EmissionSourceDetailsViewModel item)
        {
            if (SelectedItem != null)
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEmissionSourceDetails(NavigationContext, _vesseld, true, SelectedItem.IsExistingRecord, new EmissionSourceDetails()
                {
                    EasId = SelectedItem.Entity.EasId,
                    IdentificationNumber = SelectedItem.Entity.IdentificationNumber,
                    IsDeleted = SelectedItem.Entity.IsDeleted,
                    LevelOfUncertainitySource = SelectedItem.Entity.LevelOfUncertainitySource,
                    LevelOfUncertainitySourceId = SelectedItem.Entity.LevelOfUncertainitySourceId,
                    LevelOfUncertainityValue = SelectedItem.Entity.LevelOfUncertainityValue,
                    MeasuringEquipment = SelectedItem.Entity.MeasuringEquipment,
                    MonitoringMethods = SelectedItem.Entity.MonitoringMethods,
                    MonitoringMethodsFactor = SelectedItem.Entity.MonitoringMethodsFactor,
                    PotentialFuleTypeFactor = SelectedItem.Entity.PotentialFuleTypeFactor,
                    PotentialFuleTypes = SelectedItem.Entity.PotentialFuleTypes,
                    RatingPower = SelectedItem.Entity.RatingPower,
                    Sfoc = SelectedItem.Entity.Sfoc,
                    SourceName = SelectedItem.Entity.SourceName,
                    SourceTypeDescription = SelectedItem.Entity.SourceTypeDescription,
                    SourceTypeId = SelectedItem.Entity.SourceTypeId,
                    TechnicalDescription = SelectedItem.Entity.TechnicalDescription,
                    VesId = SelectedItem.Entity.VesId,
                    YearOfInstallation = SelectedItem.Entity.YearOfInstallation
                });
            }
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null && SelectedItem.Entity != null;
        }

        protected override Task ExecuteDelete(EmissionSourceDetailsViewModel selectedItem)
        {
            // Confirm takes a callback, so this method returns an already completed task without
            // waiting for the user's answer.
            VMService.DialogService.Confirm("Are you sure you want to delete selected emission sources details ?", (confirmed) =>
            {
                // Only an explicit yes goes on; a null answer (dialog dismissed) or false does
                // nothing.
                if ((confirmed.HasValue) &&
                        (confirmed.Value == true))
                {
                    if (SelectedItem != null && SelectedItem.Entity != null)
                    {
                        // An empty or whitespace EasId means the row has no stored id, so it is
                        // removed from the list outright. Otherwise the row stays in Items with
                        // IsDeleted set.
                        if (string.IsNullOrWhiteSpace(SelectedItem.Entity.EasId))
                            Remove(SelectedItem);
                        else
                            SelectedItem.IsDeleted = true;
                        // Example: Items [A (flagged), B, C] gives B. If every row is flagged or
                        // the list is empty, the selection is cleared.
                        if (Items != null && Items.Any(x => x.IsDeleted == false))
                        {
                            SelectedItem = Items.FirstOrDefault(x => x.IsDeleted == false);
                        }
                        else
                        {
                            SelectedItem = null;
                        }
                    }
                    // Runs after every confirmed delete, even when there was no selected entity to
                    // act on.
                    OnSuppressNotificationChanged();
                }
            });
            return Task.FromResult<object>(null);
        }

        protected override List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            return base.InitialiseContextMenu();
        }
    }
}
