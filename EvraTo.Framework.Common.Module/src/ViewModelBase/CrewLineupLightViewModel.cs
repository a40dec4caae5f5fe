/*
 * Wraps a crew lineup summary entity for the UI. Each bound property reads from and writes to the
 * wrapped entity, marks the wrapper dirty only on a real change, and raises change notifications.
 * Construction formats the call date for display and registers validation rules for vessel, owner
 * and lineup name. Saving a new lineup goes through ExecuteSave, which stores the returned id on
 * the entity. The lineup is also a drop target: CanDrop screens dragged lineup crew rows, Drop
 * asks for confirmation, and ProcessTransfer fetches this lineup's detail, appends the dropped
 * crew, saves it and sends messenger notifications before and after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using CrewLineupLightTypes = EvraTo.Contracts.DtoClasses.CrewLineupLightTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewLineupLightViewModel : BaseEntityWrapper<CrewLineupLight>, IDropTarget
    {
        #region Fields

        /// <summary>
        /// Backing fields for view-only state that is not stored on the entity; their properties at
        /// the end of the class raise a notification on every set, with no equality check.
        /// </summary>
        private CrewType _crewType;
        private BaseScrollItem<VesselDetails> _selectedVesselItem;
        private BaseScrollItem<UserSearchResponse> _selectedUserItem;
        /// <summary>
        /// Assigned only in OnInitialised, so it shows the call date as it was at construction;
        /// later CallDate changes do not refresh it.
        /// </summary>
        private string _callDateInDateFormat;
        private Lookup _mobilisationCell;
        #endregion

        #region Public Functions

        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter falls back to the
        /// type default when there is no entity, and with no entity the setter silently does
        /// nothing.
        /// </summary>
        public string VesselStatus
        {
            get => Entity != null ? Entity.VesselStatus : null;

            set
            {
                if (Entity != null)
                {
                    // The two-argument Equals binds to the static object.Equals, since the class's
                    // own Equals overload takes one argument, so values are compared with their
                    // own Equals rather than by reference for strings and dates.
                    if (!Equals(Entity.VesselStatus, value))
                    {
                        Entity.VesselStatus = value;
                        // Dirty marking happens only when the stored value actually changes, so
                        // writing back the same value leaves the dirty state alone.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised whenever an entity exists, even when the value
                    // was unchanged.
                    RaisePropertyChanged(() => VesselStatus);
                }
            }
        }


        public int ActiveCrewCount
        {
            // Reads 0 when there is no entity, so bindings cannot tell "no entity" from an empty
            // crew count.
            get => Entity != null ? Entity.ActiveCrewCount : 0;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActiveCrewCount, value))
                    {
                        Entity.ActiveCrewCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActiveCrewCount);
                }
            }
        }

        /// <summary>
        /// Setting this does not update CallDateInDateFormat, which is computed once in
        /// OnInitialised.
        /// </summary>
        public DateTime? CallDate
        {
            get => Entity != null ? Entity.CallDate : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CallDate, value))
                    {
                        Entity.CallDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CallDate);
                }
            }
        }

        public DateTime? CompletedOn
        {
            get => Entity != null ? Entity.CompletedOn : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedOn, value))
                    {
                        Entity.CompletedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedOn);
                }
            }
        }

        public DateTime? DepartureDate
        {
            get => Entity != null ? Entity.DepartureDate : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureDate, value))
                    {
                        Entity.DepartureDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }

        public bool IsActive
        {
            // Reads false when there is no entity.
            get => Entity != null ? Entity.IsActive : false;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// The lineup's identity: Equals compares only this, GetLineupDetails fetches by it,
        /// CanDrop rejects drops from the same id, and ProcessTransfer moves crew onto it;
        /// ExecuteSave fills it after the first save.
        /// </summary>
        public string LineupId
        {
            get => Entity != null ? Entity.LineupId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        /// <summary>
        /// Checked by the lineup name validation rule and shown in the transfer confirmation and
        /// success messages.
        /// </summary>
        public string LineupName
        {
            get => Entity != null ? Entity.LineupName : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupName);
                }
            }
        }

        /// <summary>
        /// Validated through the rule registered for SelectedUserItem, not through a rule on this
        /// property.
        /// </summary>
        public string LineupOwner
        {
            get => Entity != null ? Entity.LineupOwner : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupOwner, value))
                    {
                        Entity.LineupOwner = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupOwner);
                }
            }
        }

        public DateTime LnpCreatedOn
        {
            // Reads default(DateTime), that is DateTime.MinValue, when there is no entity.
            get => Entity != null ? Entity.LnpCreatedOn : default;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LnpCreatedOn, value))
                    {
                        Entity.LnpCreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LnpCreatedOn);
                }
            }
        }

        public string PortCountry
        {
            get => Entity != null ? Entity.PortCountry : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortCountry, value))
                    {
                        Entity.PortCountry = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortCountry);
                }
            }
        }

        public string PortName
        {
            get => Entity != null ? Entity.PortName : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }


        /// <summary>
        /// Compared with object.Equals, so whether an equal but distinct UserDetail counts as a
        /// change depends on that type's Equals.
        /// </summary>
        public CrewLineupLightTypes.UserDetail UserDetail
        {
            get => Entity != null ? Entity.UserDetail : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDetail, value))
                    {
                        Entity.UserDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDetail);
                }
            }
        }

        /// <summary>
        /// Validated through the rule registered for SelectedVesselItem, and compared with the
        /// dropped crew's vessel in CanDrop.
        /// </summary>
        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }


        #endregion


        /// <summary>
        /// Wraps an existing entity; the base flags differ from the other constructor in the first
        /// flag and in the dirty-marking flag fixed to true here.
        /// </summary>
        public CrewLineupLightViewModel(CrewLineupLight entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from an empty entity, so every getter returns its default until set, and
        /// OnInitialised shows the "not specified" text because CallDate is null.
        /// </summary>
        public CrewLineupLightViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewLineupLight(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }


        #region "Private Functions"

        /// <summary>
        /// Runs from both constructors after the base has set the entity, so the getters read the
        /// entity's values.
        /// </summary>
        private void OnInitialised()
        {
            if (CallDate.HasValue && CallDate.HasValue)
            {
                // Formats with the application-wide date format constant; a null call date takes
                // the else branch instead.
                CallDateInDateFormat = CallDate.Value.ToString(Constants.ApplicationDateFormat);
            }
            else
            {
                CallDateInDateFormat = "Date not specified";
            }

            // Rules are registered once per instance; each rule is re-evaluated by the base
            // validation against the current values.
            CreateValidationRules();

        }

        /// <summary>
        /// Identity is the lineup id alone: two wrappers over different entity objects with the
        /// same id compare equal, and two unsaved lineups with null ids also compare equal, as
        /// object.Equals(null, null) is true.
        /// </summary>
        public bool Equals(CrewLineupLightViewModel vm) =>
            Equals(vm.LineupId, LineupId);

        #endregion

        #region Validations

        /// <summary>
        /// Each rule returns an empty string for valid and a message for invalid; the vessel and
        /// owner rules are keyed to the selected search items but check the entity's VesselId and
        /// LineupOwner.
        /// </summary>
        private void CreateValidationRules()
        {
            // Vessel is required
            AddPropertyValidation(() => SelectedVesselItem, () =>
            {
                var message = string.Empty;
                if (string.IsNullOrWhiteSpace(VesselId))
                {
                    message = "Please enter the vessel name; this field cannot be left blank.";
                }

                return message;
            });

            // Owner is required
            AddPropertyValidation(() => SelectedUserItem, () =>
            {
                var message = string.Empty;
                if (string.IsNullOrWhiteSpace(LineupOwner))
                {
                    message = "Owner cannot be blank";
                }

                return message;
            });

            // Lineup name 
            AddPropertyValidation(() => LineupName, () =>
            {
                var message = string.Empty;
                if (string.IsNullOrWhiteSpace(LineupName))
                {
                    message = "Lineup name cannot be blank";
                }

                return message;
            });



        }

        #endregion

        #region transfers



        /// <summary>
        /// Step 1
        /// Manually get the lineup details
        /// </summary>
        private async System.Threading.Tasks.Task<CrewLineupDetail> GetLineupDetails()
        {
            // Any earlier token is released before a fresh one is created, so only the latest
            // request is tied to the current token.
            ReleaseCurrentCancelationToken();

            // Replaced by the awaited result, or by null when the request is cancelled.
            CrewLineupDetail lineupData = new CrewLineupDetail();

            // Busy is raised around the call and lowered afterwards; ProcessTransfer also raises
            // busy around this whole call.
            AddIsBusy();

            try
            {
                // Cancellation is swallowed; the caller then receives null instead of an
                // exception.
                lineupData = await VMService.DataService.CrewingDataserviceAPI.GetLineupDetail(LineupId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { lineupData = null; }

            RemoveIsBusy();

            // Null means the fetch was cancelled; ProcessTransfer relies on this to skip the save.
            return lineupData;
        }

        /// <summary>
        /// Step 3
        /// Save the transferred crew to a new lineup
        /// </summary>
        private async System.Threading.Tasks.Task<bool> SaveLineupDetail(CrewLineupDetail lineupData)
        {
            // The lineup detail is flagged active before it is sent, whatever its fetched state
            // was.
            lineupData.LineupActive = true;

            ReleaseCurrentCancelationToken();

            AddIsBusy();

            // Stays null when the save is cancelled, which the return line turns into false.
            UpdateAndNotifyResult travelDetails = null;
            try
            {
                travelDetails = await VMService.DataService.CrewingDataserviceAPI.SaveLineupDetail(lineupData, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }


            RemoveIsBusy();

            // Success requires both a result and its saved flag; a cancelled save or a result with
            // the flag unset both yield false.
            return travelDetails != null && travelDetails.IsDataSaved;

        }

        /// <summary>
        /// Step 1 - First time saving a new Lineup
        /// </summary>
        protected override async System.Threading.Tasks.Task<UpdateResponse<CrewLineupLight>> ExecuteSave(CrewLineupLight entity, System.Threading.CancellationToken token)
        {
            // Uses the token handed in by the base save flow rather than creating its own.
            string lineupId = null;

            AddIsBusy();

            try
            {
                lineupId = await VMService.DataService.CrewingDataserviceAPI.SaveCrewLineup(entity, token);
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();

            // A null or empty id, from a cancelled call or a failed save, makes the method return
            // null instead of a response.
            if (!string.IsNullOrEmpty(lineupId))
            {
                // For example, if the service returns an id of "42", the entity's LineupId becomes
                // "42" and the response carries that same entity as its Result.
                entity.LineupId = lineupId;

                return new UpdateResponse<CrewLineupLight>()
                {
                    Result = entity
                };
            }

            return null;
        }

        /// <summary>
        /// Allows dragging of Lineup Crew Details and dropping onto Lineups
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // The permission is read from the module service under a fixed key; without it every
            // drop is refused with no message.
            if (VMService.ModuleService.GetSecurityKey("Crew", "5C40BD29-8021-4511-89E6-8EF466805D96").Permission)
            {
                // Items that are not lineup crew rows are ignored, so a drag containing only other
                // kinds of data is refused.
                List<LineupCrewDetailViewModel> crewList = data.OfType<LineupCrewDetailViewModel>().ToList();
                if (crewList == null || !crewList.Any())
                {

                    return false;
                }
                else
                {
                    // Only the first crew row's lineup and vessel are checked; the other rows are
                    // taken to come from the same lineup. These locals shadow the properties,
                    // hence "this." in the comparisons.
                    string LineupId = crewList.First().LineupId;
                    string VesselId = crewList.First().VesselId;

                    if (crewList.Select(x => x.IsDirty).Any() && NavigationContext is not null && NavigationContext.IsDirty)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, $"The current lineup has unsaved changes. Please Save or Cancel to proceed.");
                        return false;
                    }
                    else if (LineupId == this.LineupId)
                    {
                        // Crew dragged out of this same lineup cannot be dropped back onto it.
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Sorry! Crew cannot be transferred to the same lineup.");
                        return false;
                    }
                    else if (VesselId != this.VesselId)
                    {
                        // The target lineup must be for the same vessel as the dragged crew; a
                        // different vessel is refused with an error.
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Sorry! Crew cannot be transferred to a lineup of a different vessel. Please change these planning details.");
                        return false;
                    }


                    // Permission held, crew present, no pending edits and a different lineup on
                    // the same vessel: the drop is accepted.
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Drop the accepted Lineup Crew details onto a Lineup to perform a transfer
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            // The crew list is captured before the dialog opens, so the confirmation callback
            // works on the rows that were dropped.
            List<LineupCrewDetailViewModel> crewList = data.OfType<LineupCrewDetailViewModel>().ToList();
            string confirmMessage = $"The selected crew will be transferred to {LineupName}. Would you like to continue?";

            VMService.DialogService.Confirm(confirmMessage, result =>
            {
                // A dismissed dialog (no value) and an explicit "no" both leave everything
                // unchanged; only a "yes" starts the transfer.
                if (result.HasValue)
                {
                    if (result.Value)
                    {
                        ProcessTransfer(crewList);
                    }
                }
            });
        }
        /// <summary>
        /// Runs the transfer after confirmation: fetch this lineup's detail, append the dropped
        /// crew, save, then report and notify.
        /// </summary>
        private async void ProcessTransfer(List<LineupCrewDetailViewModel> crewList)
        {
            if (crewList != null && crewList.Any())
            {
                AddIsBusy();

                // The source lineup is taken from the first row, the same row CanDrop checked.
                string sourceLineupId = crewList.First().LineupId;

                //Send this message when the lineup of the crew begin a transfer
                Messenger.Default.Send(new EntityChangedMessage<CrewLineupLightViewModel>(this, ChangeTypes.Updated, NavigationContext?.ID ?? string.Empty));

                // A cancelled fetch returns null, so the block below is skipped, but busy is still
                // lowered and the closing message still sent.
                CrewLineupDetail lineupData = await GetLineupDetails();

                // GetLineupDetails returns null when the fetch is cancelled, so a cancelled fetch
                // does not reach the save.
                if (lineupData is not null)
                {
                    foreach (var record in crewList)
                    {
                        // A row flagged as both onsigner and offsigner is added to both lists; a
                        // row flagged as neither is skipped.
                        if (record.IsOnsigner)
                        {
                            // The row's entity is retargeted to this lineup and remembers its
                            // source before mapping, so the mapped copy carries both ids.
                            record.Entity.LineupId = LineupId;
                            record.Entity.SourceLineupId = sourceLineupId;

                            // The fetched detail may have no list yet, so one is created before
                            // the first crew row is appended.
                            if (lineupData.OnSigners == null)
                                lineupData.OnSigners = new List<CrewListDetail>();

                            lineupData.OnSigners.Add(record.Entity.GetMappedEntity<LineupCrewDetail, CrewListDetail>());
                        }

                        if (record.IsOffsigner)
                        {
                            record.Entity.LineupId = LineupId;
                            record.Entity.SourceLineupId = sourceLineupId;

                            if (lineupData.OffSigners == null)
                                lineupData.OffSigners = new List<CrewListDetail>();

                            lineupData.OffSigners.Add(record.Entity.GetMappedEntity<LineupCrewDetail, CrewListDetail>());
                        }

                    }

                    bool isSaveSuccessfull = await SaveLineupDetail(lineupData);

                    if (isSaveSuccessfull)
                    {
                        string successMessage = $"Success! Crew transferred to {LineupName}.";
                        VMService.DialogService.AlertOnUI(MessageType.Success, successMessage);

                        // Selection is sent with a throwaway view model that carries only the
                        // source lineup id, so listeners can select the lineup the crew left.
                        Messenger.Default.Send(new SelectionMessage<CrewLineupLightViewModel>(new CrewLineupLightViewModel(new CrewLineupLight() { LineupId = sourceLineupId }, NavigationContext), NavigationContext?.ID ?? string.Empty));
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Sorry! This crew transfer has failed.");
                    }
                }

                // Runs whether the save succeeded, failed or was skipped after a cancelled fetch.
                RemoveIsBusy();

                // The closing change message is sent after every transfer attempt, matching the
                // one sent before the fetch.
                Messenger.Default.Send(new EntityChangedMessage<CrewLineupLightViewModel>(this, ChangeTypes.Updated, NavigationContext?.ID ?? string.Empty));
            }

        }



        #endregion

        /// <summary>
        /// Child scroll items are cleaned up and detached before the base cleanup; the mobilisation
        /// lookup is only detached.
        /// </summary>
        public override void Cleanup()
        {
            if(SelectedVesselItem is not null)
            {
                SelectedVesselItem.Cleanup();
                SelectedVesselItem = null;
            }

            if(SelectedUserItem is not null)
            {
                SelectedUserItem.Cleanup();
                SelectedUserItem = null;
            }

            if(MobilisationCell is not null)
            {
                MobilisationCell = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// The view-only properties below raise a change notification on every set, even when the
        /// value is the same, and never mark the wrapper dirty.
        /// </summary>
        public CrewType CrewType
        {
            get { return _crewType; }
            set
            {
                _crewType = value;
                RaisePropertyChanged(() => CrewType);
            }
        }

        public BaseScrollItem<VesselDetails> SelectedVesselItem
        {
            get { return _selectedVesselItem; }
            set
            {
                _selectedVesselItem = value;
                RaisePropertyChanged(() => SelectedVesselItem);
            }
        }

        public BaseScrollItem<UserSearchResponse> SelectedUserItem
        {
            get { return _selectedUserItem; }
            set
            {
                _selectedUserItem = value;
                RaisePropertyChanged(() => SelectedUserItem);
            }
        }

        /// <summary>
        /// Written by OnInitialised, either as the formatted call date or as the "not specified"
        /// text.
        /// </summary>
        public string CallDateInDateFormat
        {
            get { return _callDateInDateFormat; }
            set
            {
                _callDateInDateFormat = value;
                RaisePropertyChanged(() => CallDateInDateFormat);
            }
        }

        public Lookup MobilisationCell
        {
            get { return _mobilisationCell; }
            set
            {
                _mobilisationCell = value;
                RaisePropertyChanged(() => MobilisationCell);
            }
        }
    }
}
