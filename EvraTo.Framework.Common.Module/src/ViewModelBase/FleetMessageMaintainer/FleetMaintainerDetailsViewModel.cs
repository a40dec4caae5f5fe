/*
 * Edits one fleet message maintainer record by wrapping a new FleetMaintainerDetails entity and
 * exposing its fields as bindable properties that mark the wrapper dirty when a value changes.
 * GetInitialiseData is called after construction: it builds the fleet lookup, seeds the lookup's
 * selection from FleetId and FltDesc, starts loading the message list and registers validation for
 * FMMId and FltDesc. Picking a fleet in the lookup writes back into FleetId and FltDesc through
 * FleetLookup_SelectedItemChanged. Cleanup releases the lookup and the message list before the
 * base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FleetMessageMaintainer
{
    public partial class FleetMaintainerDetailsViewModel : BaseEntityWrapper<FleetMaintainerDetails>
    {
        /// <summary>
        /// A fresh entity is wrapped, so every entity-backed property reads null until it is set;
        /// isStartMarkingDirty is passed straight to the base.
        /// </summary>
        public FleetMaintainerDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FleetMaintainerDetails(), context, true, isStartMarkingDirty, true)
        {
        }



        #region Data Members

        /// <summary>
        /// Backing field for FleetLookup; assigning it directly skips the change notification that
        /// the property raises.
        /// </summary>
        public FleetLookupControlViewModel _fleetLookup;
        /// <summary>
        /// Replaced whole by GetFltMaintainerMsg, then cleared and nulled by Cleanup.
        /// </summary>
        private List<FleetMsgResponse> _fleetMsgList;
        private bool _isSelected;

        #endregion Data Members



        #region Methods

        /// <summary>
        /// Builds the fleet lookup restricted to fleet message fleets, preselects the current fleet
        /// when both id and description are set, then starts loading messages and adds validation.
        /// </summary>
        public void GetInitialiseData()
        {
            // The selection handler is handed to the lookup so that choices flow back into the
            // entity, and the request limits results to FleetMessage fleets with IsFetchAll set.
            FleetLookup = new FleetLookupControlViewModel(NavigationContext, FleetLookup_SelectedItemChanged, new SearchFleetRequest()
            {
                FleetTypes = new List<FleetType>() { FleetType.FleetMessage },
                IsFetchAll = true
            });
            // Both values must be non-null; a FleetId without a FltDesc leaves the lookup with no
            // selection.
            if (FleetId != null && FltDesc != null)
            {
                FleetLookup.SelectedItem = new LookupViewModel(new Lookup() { Identifier = FleetId, Description = FltDesc }, NavigationContext);
            }
            // The load is not awaited, so the validations below are registered before the message
            // list arrives.
            GetFltMaintainerMsg();
            AddPropertyValidations();
        }

        private void AddPropertyValidations()
        {
            // The rule returns the error text for null, empty or whitespace-only input and null
            // when the value is valid; for example, "  " fails.
            AddPropertyValidation(() => FMMId,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(FMMId))
                        return "Fleet Message cannot be blank.";

                    return null;
                });
            // Blank fleet is checked through the description, while the collection checks FleetId.
            AddPropertyValidation(() => FltDesc,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(FltDesc))
                        return "Fleet cannot be blank.";

                    return null;
                });

        }

        /// <summary>
        /// Async void, so the caller does not wait and cannot see errors other than cancellation,
        /// which is swallowed.
        /// </summary>
        public async void GetFltMaintainerMsg()
        {
            AddIsBusy();
            try
            {
                // On success the list is replaced and the change is raised; on cancellation the
                // previous list stays.
                FleetMsgList = await VMService.DataService.SSFinanceAPI.GetFMMMessages(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally, so the busy count is released after both success and
                // cancellation.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null selection leaves FleetId and FltDesc unchanged; a selection without an Identifier
        /// clears both.
        /// </summary>
        private void FleetLookup_SelectedItemChanged(LookupViewModel selectedFleet)
        {
            if (selectedFleet != null)
            {
                // Example: Identifier "F1" with Description "North" sets both values, while a null
                // Identifier sets both to null whatever the description is.
                FleetId = selectedFleet.Identifier != null ? selectedFleet.Identifier : null;
                FltDesc = selectedFleet.Identifier != null ? selectedFleet.Description : null;
            }
        }

        #endregion Methods
        #region Cleanup

        public override void Cleanup()
        {
            // The lookup is cleaned up before the reference is dropped; using the field rather
            // than the property avoids raising a change during teardown.
            if (_fleetLookup != null)
            {
                _fleetLookup.Cleanup();
                _fleetLookup = null;
            }

            if (_fleetMsgList != null)
            {
                _fleetMsgList.Clear();
                _fleetMsgList = null;
            }

            // The base runs last, after this class has released its own references.
            base.Cleanup();
        }


        #endregion


        public List<FleetMsgResponse> FleetMsgList
        {
            get { return _fleetMsgList; }
            set
            {
                _fleetMsgList = value;
                RaisePropertyChanged(() => FleetMsgList);
            }
        }

        public FleetLookupControlViewModel FleetLookup
        {
            get
            {
                return _fleetLookup;
            }
            set
            {
                _fleetLookup = value;
                RaisePropertyChanged(() => FleetLookup);
            }
        }

        /// <summary>
        /// Entity-backed pattern: the getter returns null with no entity, and the setter discards
        /// the value in that case. The setter marks the wrapper dirty only when Object.Equals
        /// reports a difference, yet raises PropertyChanged on every set. Setting "A" twice marks
        /// dirty once and raises twice.
        /// </summary>
        public string FMMId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.FMMId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.FMMId, value)))
                    {
                        Entity.FMMId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FMMId);
                }
            }
        }

        /// <summary>
        /// Same pattern as FMMId, with no validation attached.
        /// </summary>
        public string FMMMsg
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.FMMMsg;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.FMMMsg, value)))
                    {
                        Entity.FMMMsg = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FMMMsg);
                }
            }
        }

        public string FMPId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.FMPId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.FMPId, value)))
                    {
                        Entity.FMPId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FMPId);
                }
            }
        }

        /// <summary>
        /// Written by the lookup selection handler as well as by direct binding, and both paths
        /// mark the wrapper dirty when the value changes.
        /// </summary>
        public string FleetId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.FleetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.FleetId, value)))
                    {
                        Entity.FleetId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetId);
                }
            }
        }

        /// <summary>
        /// Carries the "Fleet cannot be blank" rule, so a fleet counts as chosen only when this
        /// value is non-blank.
        /// </summary>
        public string FltDesc
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.FltDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.FltDesc, value)))
                    {
                        Entity.FltDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FltDesc);
                }
            }
        }
    }
}
