/*
 * Saves a crew service record and handles the side effects of changing its status and dates once
 * payroll has closed. ExecuteSave passes the API call to NavigateBackDateDialog. For users with
 * the payroll-edit permission, that method first asks GetUserBackDatePayConfirmation. It then
 * either fetches backdate pay details and opens a dialog that performs the save, or saves
 * directly. If the user declines, RollBackDetails restores the on-load values. The snapshot fields
 * filled at initialisation (_previousStsId, _previousStxId, _setStartDateOnLoad,
 * _setEndDateOnLoad) are shared by these steps. The rest fills display fields from the first
 * uncancelled extension, recomputes sea days, copies Notes into the broadcast service note and
 * wraps payroll and overlap flags of the entity.
 */
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.DtoClasses.CrewServiceOnBoardTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Resource.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EnumMetadataCache = EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceDetailsEntityViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<CrewServiceDetailsEntity>
    {
        /// <summary>
        /// Note text captured at initialisation. UpdateServiceNotes compares Notes against it, so
        /// an unchanged or absent note does not create a new broadcast note.
        /// </summary>
        private string _initialOnboardNotes;
        #region protected Override Methods

        /// <summary>
        /// The wording depends only on IsEventExist; nothing here checks whether the save actually
        /// produced an event.
        /// </summary>
        protected override string GetSuccessSaveMessage(CrewServiceDetailsEntity entity)
        {
            if (IsEventExist)
            {
                return "Success! These service details have been saved and an auto-event has been generated.";
            }
            else
            {
                return "Success! These service details have been saved.";
            }
        }

        /// <summary>
        /// The closure stores the API response in result because the save may run later from inside
        /// the backdate dialog rather than inline. If the user declines the payroll prompt, the
        /// closure never runs, result stays null and null is returned.
        /// </summary>
        protected override async Task<UpdateResponse<CrewServiceDetailsEntity>> ExecuteSave(CrewServiceDetailsEntity entity, CancellationToken token)
        {
            UpdateResponse<string> result = null;
            // NavigateBackDateDialog decides whether and when the closure runs, and awaiting it
            // includes waiting for the backdate dialog to close.
            await NavigateBackDateDialog(async () => {
                // Result holds the saved record's key. The wrapped response built below is what
                // the backdate dialog gets back when it calls SaveExecuted.
                result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewServiceDetail(entity, token);
                // A null API response yields an unsuccessful result with a null primary key.
                return new UpdateResponse<List<PrimaryKeyGuidMapper>>() { OperationSuccess = result != null && !string.IsNullOrWhiteSpace(result.Result), Result = new List<PrimaryKeyGuidMapper>() { new PrimaryKeyGuidMapper { PrimaryKeyId = result?.Result } } };
            });

            // Success is judged from the captured key, not from the wrapper, so a save that ran
            // inside the dialog is also seen here once the dialog has closed.
            if (result != null && !string.IsNullOrWhiteSpace(result.Result))
            {
                // Sent under the "RefreshLeaveBalance" token so any registered listener reloads
                // leave data after the record has changed.
                Messenger.Default.Send<bool>(true, "RefreshLeaveBalance");
                // Returns the view model's own Entity rather than a server copy, so later readers
                // see the locally edited values.
                return new UpdateResponse<CrewServiceDetailsEntity>() { Result = this.Entity };
            }
            // Null tells the base class that the save failed or was skipped, for example after the
            // user declined the payroll prompt.
            return null;
        }

        /// <summary>
        /// Clears the vessel cost-centre selection before base cleanup, so its change notification
        /// is raised while the instance is still live.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedVesselCostCentre != null)
            {
                SelectedVesselCostCentre = null;
            }

            base.Cleanup();
        }


        #endregion

        #region Private Methods
        /// <summary>
        /// Without the payroll-edit permission the save runs at once. With it, the user is asked to
        /// confirm first, and a refusal restores the on-load values and returns without saving.
        /// Otherwise the backdate service is queried, and when it reports affected pay, the save is
        /// handed to a dialog.
        /// </summary>
        private async Task NavigateBackDateDialog(Func<Task<UpdateResponse<List<PrimaryKeyGuidMapper>>>> saveServiceDetails)
        {
            if (_canEditPayrollLinkServiceRecord)
            {
                bool isSaveConfirmed = await GetUserBackDatePayConfirmation();

                if (!isSaveConfirmed)
                {
                    RollBackDetails();
                    return;
                }

                // generate temp guid for new record
                Guid? tempId = null;
                // Only unsaved records (blank SetId) get a TempId. Saved ones send a null TempId
                // and are identified by SetId.
                if (string.IsNullOrWhiteSpace(SetId))
                {
                    tempId = Guid.NewGuid();
                }
                // backdate api
                BackDateDetailsResponse backDateDetails = null;
                // The request carries the current, edited status and dates, while the dialog
                // parameter further down carries the on-load values, so together they describe the
                // change.
                BackDateDetailsRequest request = new BackDateDetailsRequest
                {
                    ServiceList = new List<BackDateServiceDetails>
                {
                    new BackDateServiceDetails
                    {
                        CrewId = CrwId,
                        SetId  = SetId,
                        ServiceStartDate = SetStartDate,
                        ServiceEndDate = SetEndDate,
                        StsId = StsId,
                        TempId = tempId
                    }
                }
                };

                // AddIsBusy and RemoveIsBusy bracket the call in try/finally, so the busy
                // indicator is cleared even when the call throws.
                AddIsBusy();
                try
                {
                    // A cancelled request is swallowed; backDateDetails stays null and the code
                    // falls through to a direct save.
                    backDateDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetBackDateDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Only a non-empty CrewBackDateDetails list opens the dialog. A null response, a
                // null list or an empty list leads to a direct save.
                if (backDateDetails != null && backDateDetails.CrewBackDateDetails != null && backDateDetails.CrewBackDateDetails.Any())
                {
                    // The dialog call is not awaited. This flag, set by the close callback, is how
                    // the method learns that the dialog has finished.
                    bool isPopUpClosed = false;

                    Action oncloseExecuted = new Action(() =>
                    {
                        isPopUpClosed = true;
                    });

                    // The save delegate travels in SaveExecuted, so this method does not call it
                    // on this path. OncloseExecuted is the hook that ends the wait below.
                    CrewBackDateNavParam param = new CrewBackDateNavParam
                    {
                        HideColumns = true,
                        BackDateDetails = backDateDetails,
                        SaveExecuted = saveServiceDetails,
                        OncloseExecuted = oncloseExecuted,
                        PayrollClosedTillDate = backDateDetails.PayrollClosedTillDate,
                        ServiceDetails = new List<SaveBackDateDetailsRequest>
                        {
                            new SaveBackDateDetailsRequest
                            {
                                // ServiceDetails uses the status and dates captured at load, not
                                // the edited ones.
                                StsId = this._previousStsId,
                                SetStartDate = this._setStartDateOnLoad,
                                SetEndDate = this._setEndDateOnLoad,
                                SetId = this.SetId
                            }
                        }
                    };
                    // After navigation the method polls isPopUpClosed every 500 ms, so ExecuteSave
                    // does not return until the dialog's close callback has run.
                    VMService.ModuleNavigationService.Crew.NavigateToCrewBackDatePayDetailsDialogView(NavigationContext, param);

                    while (!isPopUpClosed) await Task.Delay(500); 
                }
                else
                {
                    await saveServiceDetails();
                }
            }
            else
            {
                await saveServiceDetails();
            }
        }
        /// <summary>
        /// Defaults to true, so the save goes ahead without a prompt unless there is a paid-up
        /// date, a closed pay period and a built message. A message is built only when the
        /// sub-status changed while the status stayed the same. Date changes add text to that
        /// message but never prompt on their own.
        /// </summary>
        private async Task<bool> GetUserBackDatePayConfirmation()
        {
            bool isConfirmed = true;
            if(SetPaidUpToDate.HasValue && !string.IsNullOrWhiteSpace(LastClosedPayPeriod))
            {
                string message = "";
                List<string> changedFields = new List<string>();
                List<string> dateFields = new List<string>();
                bool statusChanged = _previousStsId != StsId;
                bool subStatusChanged = _previousStxId != StxId;

                if (subStatusChanged && !statusChanged)
                {
                    changedFields.Add("Sub-Status");
                }

                // Example: a changed sub-status plus both dates changed gives "Updating Sub-Status
                // will affect payroll ... Changes to Start and End Date will generate backdate
                // pay."
                if (_setStartDateOnLoad != SetStartDate) dateFields.Add("Start");
                if (_setEndDateOnLoad != SetEndDate) dateFields.Add("End");

                if (changedFields.Any() && dateFields.Any())
                {
                    message = $"Payroll is closed until {LastClosedPayPeriod}. Updating {string.Join(", ", changedFields)} will affect payroll without generating backdate pay. Changes to {string.Join(" and ", dateFields)} Date will generate backdate pay.\nDo you want to continue?";
                }
                else if (changedFields.Any())
                {
                    message = $"Payroll is closed until {LastClosedPayPeriod}. Updating {string.Join(", ", changedFields)} will affect payroll and no backdate pay will be generated for this change.\nDo you want to continue?";
                }

                if (!string.IsNullOrWhiteSpace(message))
                {
                    // Returns the user's choice; false makes NavigateBackDateDialog roll back and
                    // skip the save.
                    isConfirmed = await Helper.NavigationHelper.GetConfirmationFromUserAsync(message);                                      
                }
            }
            return isConfirmed;
        }
        /// <summary>
        /// Writes the on-load values straight into the entity rather than through the view-model
        /// setters, so dirty marking and change hooks such as the payroll checks do not run. The
        /// explicit RaisePropertyChanged calls then refresh the bound fields. Each field is
        /// restored only when it differs from its snapshot.
        /// </summary>
        private void RollBackDetails()
        {
            // Restore Status
            if (_previousStsId != StsId && this.Entity != null)
            {
                this.Entity.StsId = _previousStsId;
                this.RaisePropertyChanged(() => StsId);
            }

            // Restore Sub-Status
            if (_previousStxId != StxId && this.Entity != null)
            {
                this.Entity.StxId = _previousStxId;
                this.RaisePropertyChanged(() => StxId);
            }

            // Restore Start Date
            if (_setStartDateOnLoad != SetStartDate && this.Entity != null)
            {
                this.Entity.SetStartDate = _setStartDateOnLoad;
                this.RaisePropertyChanged(() => SetStartDate);
            }

            // Restore End Date
            if (_setEndDateOnLoad != SetEndDate && this.Entity != null)
            {
                this.Entity.SetEndDate = _setEndDateOnLoad;
                this.RaisePropertyChanged(() => SetEndDate);
            }
        }
        /// <summary>
        /// Reads the global setting GBL_MaxCrewServiceStartDateExtensionDays and moves
        /// _serviceExtensionDate that many days past _currentDate. The start date rule uses that
        /// date as the upper limit for active services that are not onboard.
        /// </summary>
        public async Task GetServiceExtensionDays(CancellationToken token)
        {
            Dictionary<string, string> settings = null;
            int? serviceExtensionDays = null;
            AddIsBusy();
            try
            {
                settings = await VMService.DataService.CrewingDataserviceAPI.GetGlobalSettingsInKeyValuePair(new List<string> { "GBL_MaxCrewServiceStartDateExtensionDays" }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (settings != null)
            {
                string value = settings.TryGetValueCustom("GBL_MaxCrewServiceStartDateExtensionDays");
                // A value that int.TryParse rejects counts as 0.
                serviceExtensionDays = int.TryParse(value, out int parsed) ? parsed : 0;
            }

            // Example: a setting of 5 gives today plus 5 days. A value of 0, a negative number, a
            // rejected value or a cancelled request (settings null) all leave it at _currentDate.
            _serviceExtensionDate = (serviceExtensionDays.HasValue && serviceExtensionDays.Value > 0)
                ? _currentDate.AddDays(serviceExtensionDays.Value) : _currentDate;
        }

        /// <summary>
        /// Shows a one-button alert titled "Alert". Both date hooks call it and then revert the
        /// edited date.
        /// </summary>
        private void ShowValidationConfirmation(string message)
        {
            VMService.DialogService.Alert(new EvraTo.Framework.Common.Model.DialogParameters()
            {
                Content = message,
                OkButtonContent = "OK",
                Header = "Alert"
            });
        }
        /// <summary>
        /// Set Crew Service Job Code 
        /// </summary>
        public void SetCrewServiceJobCode()
        {
            // Takes the job code from the first extension whose ExtCancelled is false. When the
            // list is null or every extension is cancelled, JobCode keeps its previous value.
            // Entity must not be null here.
            if (Entity.CrewServiceDetailExtensions != null && Entity.CrewServiceDetailExtensions.Any(x => x.ExtCancelled == false))
            {
                var jobcodedetails = Entity.CrewServiceDetailExtensions.FirstOrDefault(x => x.ExtCancelled == false);
                this.JobCode = jobcodedetails.SetJobCode;
            }
        }
        /// <summary>
        /// Same selection as SetCrewServiceJobCode: copies the first uncancelled extension's
        /// SgtIdSignOn into the SgtIdSignOn property, and leaves it unchanged when there is no
        /// match.
        /// </summary>
        public void SetCrewSignOnReason()
        {
            if (Entity.CrewServiceDetailExtensions != null && Entity.CrewServiceDetailExtensions.Any(x => x.ExtCancelled == false))
            {
                var sgtidsignon = Entity.CrewServiceDetailExtensions.FirstOrDefault(x => x.ExtCancelled == false);
                this.SgtIdSignOn = sgtidsignon.SgtIdSignOn;
            }
        }

        /// <summary>
        /// Backing field for RankDuty. MVVM Light's Set raises the change notification only when
        /// the value actually differs.
        /// </summary>
        private string _rankDuty;

        /// <summary>
        /// The rank duty of the service's first extension that is not cancelled.
        /// </summary>
        public string RankDuty
        {
            get { return _rankDuty; }
            set { Set(() => RankDuty, ref _rankDuty, value); }
        }

        /// <summary>
        /// Fills RankDuty from ExtRankDuty of the first uncancelled extension, the same choice the
        /// other Set* helpers make. Nothing changes when no such extension exists.
        /// </summary>
        public void SetCrewServiceRankDuty()
        {
            if (Entity.CrewServiceDetailExtensions != null && Entity.CrewServiceDetailExtensions.Any(x => x.ExtCancelled == false))
            {
                var rankdutydetails = Entity.CrewServiceDetailExtensions.FirstOrDefault(x => x.ExtCancelled == false);
                this.RankDuty = rankdutydetails.ExtRankDuty;
            }
        }

        /// <summary>
        /// Only for services that are not onboard, copies Vessel into Vessel1 through its property
        /// setter, which marks the record dirty when the two differ.
        /// </summary>
        public void SetCrewServiceVesselDetails()
        {
            if (!IsOnboard)
            {
                if (Entity != null && Entity.Vessel != null)
                {
                    this.Vessel1 = this.Entity.Vessel;
                }
            }
        }
        /// <summary>
        /// Counts both end days: a service from the 1st to the 10th of a month gives (10 - 1) + 1 =
        /// 10 sea days, and equal dates give 1. It subtracts the entity's stored dates with the
        /// time stripped. When either view-model date is missing, SetSeaDays becomes 0.
        /// </summary>
        private void UpdateDays()
        {
            if (SetStartDate.HasValue && SetEndDate.HasValue)
            {
                if (Entity != null && Entity.SetEndDate.HasValue && Entity.SetStartDate.HasValue)
                {
                    SetSeaDays = (Entity.SetEndDate.Value.Date - Entity.SetStartDate.Value.Date).Days + 1;
                }
            }
            else
            {
                SetSeaDays = 0;
            }
        }
        /// <summary>
        /// Copies Notes into the entity's broadcast note before a save. An existing note gets the
        /// trimmed text. Otherwise a new, uncancelled broadcast note is added only if Notes differs
        /// from InitialOnboardNotes, so nothing is added when both are null. The new note's text is
        /// not trimmed. Relies on CrewServiceNotes being non-null, which OnInitialised ensures.
        /// </summary>
        public void UpdateServiceNotes()
        {
            var serviceNote = Entity.CrewServiceNotes.FirstOrDefault(x => x.SntType == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(EvraTo.DataServices.Shared.Enumerations.Crew.ServiceNoteType.BroadCastNote));
            if (serviceNote != null)
            {
                serviceNote.SntText = Notes != null ? Notes.Trim() : Notes;
            }
            else if (!string.Equals(Notes, InitialOnboardNotes))
            {
                serviceNote = new CrewServiceNoteDetailsEntity
                {
                    SntText = Notes,
                    SntType = EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(EvraTo.DataServices.Shared.Enumerations.Crew.ServiceNoteType.BroadCastNote),
                    SntCancelled = 0
                };
                Entity.CrewServiceNotes.Add(serviceNote);
            }
        }
        #endregion

        /// <summary>
        /// Passes through to the entity like the properties in the other part. Reads return the
        /// default when Entity is null and writes are then ignored. The record is marked dirty only
        /// on a real change, and the notification is raised on every write while an entity exists.
        /// A non-blank PayId is one condition for the payroll checks on date edits.
        /// </summary>
        public string PayId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.PayId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PayId, value)))
                    {
                        Entity.PayId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        /// <summary>
        /// Must be true, together with a non-blank PayId, for the start and end date payroll checks
        /// to apply.
        /// </summary>
        public bool IsPermanentEmployee
        {
            get
            {
                return (Entity == null) ? default(bool) : Entity.IsPermanentEmployee;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsPermanentEmployee, value)))
                    {
                        Entity.IsPermanentEmployee = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPermanentEmployee);
                }
            }
        }

        /// <summary>
        /// Kept on the view model, not the entity, so setting it never marks the record dirty. It
        /// holds the note text found at initialisation.
        /// </summary>
        public string InitialOnboardNotes
        {
            get
            {
                return _initialOnboardNotes;
            }
            set
            {
                _initialOnboardNotes = value;
                RaisePropertyChanged(() => InitialOnboardNotes);
            }
        }

        /// <summary>
        /// A non-blank value is required before GetUserBackDatePayConfirmation will prompt, and the
        /// text is quoted in that prompt.
        /// </summary>
        public string LastClosedPayPeriod
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.LastClosedPayPeriod;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LastClosedPayPeriod, value)))
                    {
                        Entity.LastClosedPayPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastClosedPayPeriod);
                }
            }
        }

        /// <summary>
        /// When true, the validation rules reject any change of status, sub-status, start date or
        /// end date away from their on-load values.
        /// </summary>
        public bool IsLeaveLockApplicable
        {
            get
            {
                return (Entity == null) ? default(bool) : Entity.IsLeaveLockApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsLeaveLockApplicable, value)))
                    {
                        Entity.IsLeaveLockApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLeaveLockApplicable);
                }
            }
        }

        /// <summary>
        /// When true, the overlap error on the start and end dates is suppressed even if
        /// IsOverlapping is set.
        /// </summary>
        public bool IsOneDayOvelapPresent
        {
            get
            {
                return (Entity == null) ? default(bool) : Entity.IsOneDayOvelapPresent;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsOneDayOvelapPresent, value)))
                    {
                        Entity.IsOneDayOvelapPresent = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOneDayOvelapPresent);
                }
            }
        }
    }
}
