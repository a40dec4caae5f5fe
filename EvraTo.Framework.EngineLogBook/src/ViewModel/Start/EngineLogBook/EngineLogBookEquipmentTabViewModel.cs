/*
 * Presents one equipment tab of an engine log book. It loads the watch details and the measured
 * parameter values for one vessel, tab and log date, and arranges the values into component
 * groups. Each group holds either plain parameters or components that hold parameters, and each
 * parameter holds one value per timeslot. Refresh stores the vessel and date and starts
 * LoadAsyncData. The SelectedParameter setter then keeps the selected group, component, measuring
 * parameter and highlighted timeslot consistent across all groups, and broadcasts the selection
 * through the MvvmLight Messenger. Each value gets OnCurrentValueChanged as a callback, which
 * recomputes completion status and re-queries Save and Cancel. Save validates and sends only dirty
 * values, and engine condition editing returns through SetShipEngineRoomCondition, which saves or
 * reloads.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    /// <summary>
    /// Class representing the Engine Log Book Equipment Tab View Model.
    /// </summary>
    public class EngineLogBookEquipmentTabViewModel : TabStatusItemViewModel
    {
        #region Fields
        /// <summary>
        /// Sent with the parameter request so that only this tab's parameters load; the main
        /// constructor sets it once.
        /// </summary>
        private string _tabId;
        /// <summary>
        /// Taken, together with the log date below, from the vessel preview passed to Refresh; both
        /// fetches and the navigation payload in NavigateEngineLogBook read it.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Log date of the vessel preview given to the last loading Refresh; it is sent with both
        /// the watch detail and the parameter requests.
        /// </summary>
        private DateTime _logDate;
        /// <summary>
        /// Timeslot key handed back through SetShipEngineRoomCondition; after each load,
        /// LoadAsyncData reselects the value for this timeslot. Nothing here clears it, so later
        /// loads keep reselecting the same timeslot.
        /// </summary>
        private string _savedShipConditionTimeslotId;

        /// <summary>
        /// Each group's ComponentParameters is a List&lt;Parameter&gt; when HasParameter is true
        /// and a List&lt;Component&gt; otherwise. Every traversal in this class branches on that
        /// runtime type.
        /// </summary>
        private List<ComponentGroup> _componentGroups;
        private ComponentGroup _selectedComponentGroup;
        private Component _selectedComponent;
        /// <summary>
        /// The parameter row the user is on; its value whose IsSelected is true is the one
        /// SelectNextParameter writes into.
        /// </summary>
        private Parameter _selectedMeasuringParameter;
        private EngineLogBookParameterDetailsViewModel _engineLogBookParameterDetails;
        /// <summary>
        /// One cell, the value of one parameter at one timeslot; assigning it through the property
        /// drives all other selection state.
        /// </summary>
        private ParameterValue _selectedParameter;
        /// <summary>
        /// One entry per timeslot for the log date. A non-blank EngineLogBookId marks a started
        /// timeslot, and LogBookCreatedById is compared with LoggedInUserId in the permission
        /// checks.
        /// </summary>
        private List<LogBookWatchDetailViewModel> _logBookWatchDetails;
        /// <summary>
        /// Read by the permission checks in the SelectedParameter setter, NavigateEngineLogBook and
        /// the IsReadOnly computation at load. Nothing in this class assigns these two fields, so
        /// they must hold the user's ids before data is loaded.
        /// </summary>
        public string LoggedInUserId;
        public string LoggedInUserRoleId;

        /// <summary>
        /// Called by OnCurrentValueChanged after every status recompute so the owning view model
        /// can re-query its own commands; Cleanup drops it.
        /// </summary>
        private Action _parentRaiseCommandChanges;

        /// <summary>
        /// The three commands are created on first read of their properties and set back to null in
        /// Cleanup.
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand<LogBookWatchDetailViewModel> _editEngineConditionCommand;
        private RelayCommand _cancelCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the list of Component Groups within the selected log book tab.
        /// </summary>
        public List<ComponentGroup> ComponentGroups
        {
            get
            {
                return _componentGroups;
            }

            set
            {
                // Raises PropertyChanged only when a different list is assigned; adding to or
                // changing items inside the current list raises nothing.
                this.Set(() => this.ComponentGroups, ref _componentGroups, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected Component Group.
        /// </summary>
        public ComponentGroup SelectedComponentGroup
        {
            get
            {
                return _selectedComponentGroup;
            }

            set
            {
                // Changing the group does not touch SelectedComponent or
                // SelectedMeasuringParameter; the SelectedParameter setter and SelectNextParameter
                // assign those themselves right after changing the group.
                this.Set(() => this.SelectedComponentGroup, ref _selectedComponentGroup, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected Component.
        /// </summary>
        public Component SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }

            set
            {
                this.Set(() => this.SelectedComponent, ref _selectedComponent, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected Measuring Parameter.
        /// </summary>
        public Parameter SelectedMeasuringParameter
        {
            get
            {
                return _selectedMeasuringParameter;
            }

            set
            {
                this.Set(() => this.SelectedMeasuringParameter, ref _selectedMeasuringParameter, value);
            }
        }

        /// <summary>
        /// Gets or sets the Engine Log Book Parameter Details.
        /// </summary>
        public EngineLogBookParameterDetailsViewModel EngineLogBookParameterDetails
        {
            get
            {
                return _engineLogBookParameterDetails;
            }

            set
            {
                this.Set(() => this.EngineLogBookParameterDetails, ref _engineLogBookParameterDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected parameter value.
        /// </summary>
        public ParameterValue SelectedParameter
        {
            get
            {
                return _selectedParameter;
            }

            set
            {
                // MvvmLight's Set returns true only when the new value differs from the stored
                // one, so reselecting the same cell does nothing at all, not even send the
                // selection message.
                if (Set(() => this.SelectedParameter, ref _selectedParameter, value))
                {
                    // A null selection skips all synchronisation below; only the message is sent.
                    if (this.SelectedParameter != null)
                    {
                        // Warns when the cell belongs to a started timeslot, the user's role id is
                        // not contained in the ChiefEngineer key, and no watch detail with that
                        // log book id was created by the user. The alert does not stop the setter:
                        // selection continues, and editability comes from the value's IsReadOnly.
                        if (!this.IsTabReadOnly && !string.IsNullOrWhiteSpace(this.SelectedParameter.LogBookId) &&
                            !EnumsHelper.GetKeyValue(UserSecurityRole.ChiefEngineer).Contains(this.LoggedInUserRoleId) &&
                            !this.LogBookWatchDetails.Any(p => !string.IsNullOrWhiteSpace(p.LogBookCreatedById) &&
                                                            p.LogBookCreatedById.Equals(this.LoggedInUserId) &&
                                                            !string.IsNullOrWhiteSpace(p.EngineLogBookId) &&
                                                            p.EngineLogBookId.Equals(this.SelectedParameter.LogBookId)))
                        {
                            this.VMService.DialogService.Alert(string.Format("Timeslot {0} cannot be edited because it was not initiated by the current user.",
                                EnumsHelper.GetDescription(this.SelectedParameter.CurrentTimeSlot)));
                        }

                        // With a null argument, EditEngineCondition selects the watch detail for
                        // this cell's timeslot and navigates to condition entry only if that
                        // detail's ship or engine room condition is still blank.
                        this.EditEngineCondition(null);
                        // Deselects every other watch detail, so only the one for the selected
                        // cell's timeslot keeps IsSelected.
                        this.LogBookWatchDetails.Where(x => !(x.TimeSlotId.Equals(EnumsHelper.GetKeyValue(this.SelectedParameter.CurrentTimeSlot)))).ToList().ForEach(x => x.IsSelected = false);

                        // Finds the group containing this exact value instance by reference: first
                        // among plain parameter groups, then among component groups. The group is
                        // reassigned only when it differs from the current one.
                        if (this.ComponentGroups.Where(x => x.ComponentParameters is List<Parameter> && (x.ComponentParameters as List<Parameter>).Any(y => (y.Values.Any(z => z == this.SelectedParameter)))).FirstOrDefault() != null &&
                            (this.SelectedComponentGroup != this.ComponentGroups.Where(x => x.ComponentParameters is List<Parameter> && (x.ComponentParameters as List<Parameter>).Any(y => (y.Values.Any(z => z == this.SelectedParameter)))).FirstOrDefault()))
                        {
                            this.SelectedComponentGroup = this.ComponentGroups.Where(x => x.ComponentParameters is List<Parameter> && (x.ComponentParameters as List<Parameter>).Any(y => (y.Values.Any(z => z == this.SelectedParameter)))).FirstOrDefault();
                        }
                        else if (this.ComponentGroups.Where(i => i.ComponentParameters is List<Component> && (i.ComponentParameters as List<Component>).Any(j => (j.Parameters.Any(k => (k.Values.Any(l => l == this.SelectedParameter)))))).FirstOrDefault() != null &&
                            (this.SelectedComponentGroup != this.ComponentGroups.Where(i => i.ComponentParameters is List<Component> && (i.ComponentParameters as List<Component>).Any(j => (j.Parameters.Any(k => (k.Values.Any(l => l == this.SelectedParameter)))))).FirstOrDefault()))
                        {
                            this.SelectedComponentGroup = this.ComponentGroups.Where(i => i.ComponentParameters is List<Component> && (i.ComponentParameters as List<Component>).Any(j => (j.Parameters.Any(k => (k.Values.Any(l => l == this.SelectedParameter)))))).FirstOrDefault();
                        }

                        // Narrows the selection to the component and parameter that contain the
                        // value. For plain parameter groups there is no component level, so
                        // SelectedComponent is cleared.
                        if (this.SelectedComponentGroup != null)
                        {
                            if (this.SelectedComponentGroup.ComponentParameters is List<Parameter>)
                            {
                                this.SelectedComponent = null;
                                this.SelectedMeasuringParameter = (this.SelectedComponentGroup.ComponentParameters as List<Parameter>).Where(x => x.Values.Any(z => z == this.SelectedParameter)).FirstOrDefault();
                            }
                            else if (this.SelectedComponentGroup.ComponentParameters is List<Component>)
                            {
                                this.SelectedComponent = (this.SelectedComponentGroup.ComponentParameters as List<Component>).Where(j => j.Parameters.Any(k => (k.Values.Any(l => l == this.SelectedParameter)))).FirstOrDefault();
                                this.SelectedMeasuringParameter = this.SelectedComponent.Parameters.Where(x => x.Values.Any(y => (y == this.SelectedParameter))).FirstOrDefault();
                            }
                        }

                        // Highlights the whole timeslot column. In every group that has any value
                        // at the selected timeslot, each parameter's value for that timeslot gets
                        // IsSelected true and its other values false. This per-parameter selection
                        // is what SelectNextParameter later writes into and follows.
                        this.ComponentGroups.ForEach(x =>
                        {
                            if (x.HasParameter)
                            {
                                if ((x.ComponentParameters as List<Parameter>).Any(y => y.Values.Any(z => z.CurrentTimeSlot == this.SelectedParameter.CurrentTimeSlot)))
                                {
                                    (x.ComponentParameters as List<Parameter>).ForEach(y => y.Values.Where(z => z.CurrentTimeSlot == this.SelectedParameter.CurrentTimeSlot).FirstOrDefault().IsSelected = true);
                                    (x.ComponentParameters as List<Parameter>).ForEach(y => y.Values.Where(z => z.CurrentTimeSlot != this.SelectedParameter.CurrentTimeSlot).ToList().ForEach(i => i.IsSelected = false));
                                }
                            }
                            else
                            {
                                if ((x.ComponentParameters as List<Component>).Any(j => (j.Parameters.Any(k => (k.Values.Any(l => l.CurrentTimeSlot == this.SelectedParameter.CurrentTimeSlot))))))
                                {
                                    (x.ComponentParameters as List<Component>).ForEach(j => j.Parameters.ForEach(k => k.Values.Where(l => l.CurrentTimeSlot == this.SelectedParameter.CurrentTimeSlot).FirstOrDefault().IsSelected = true));
                                    (x.ComponentParameters as List<Component>).ForEach(j => j.Parameters.ForEach(k => k.Values.Where(l => l.CurrentTimeSlot != this.SelectedParameter.CurrentTimeSlot).ToList().ForEach(i => i.IsSelected = false)));
                                }
                            }
                        });

                        // A read-only cell disables and hides the details panel. An editable cell
                        // enables it but leaves its visibility as it was.
                        if (this.EngineLogBookParameterDetails != null)
                        {
                            this.EngineLogBookParameterDetails.IsEnabled = !this.SelectedParameter.IsReadOnly;

                            if (!this.EngineLogBookParameterDetails.IsEnabled)
                            {
                                this.EngineLogBookParameterDetails.IsVisible = false;
                            }
                        }
                    }
                    // Sent on every actual change, including a change to null, with the current
                    // group and measuring parameter, tagged with this navigation context's ID.
                    Messenger.Default.Send<SelectionMessage<ParameterDetails>>(new SelectionMessage<ParameterDetails>(new ParameterDetails()
                    {
                        SelectedMeasuringParameter = this.SelectedMeasuringParameter,
                        SelectedComponentGroup = this.SelectedComponentGroup
                    }, this.NavigationContext.ID, null));
                }   
            }
        }

        /// <summary>
        /// Gets or sets the list watch details for the engine log book tab.
        /// </summary>
        public List<LogBookWatchDetailViewModel> LogBookWatchDetails
        {
            get
            {
                return _logBookWatchDetails;
            }

            set
            {
                this.Set(() => this.LogBookWatchDetails, ref _logBookWatchDetails, value);
            }
        }

        /// <summary>
        /// Gets the save Command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Save and Cancel both use NavigationContext.IsDirty as their can-execute check;
                // RaiseCommandChanges makes the UI query it again.
                return _saveCommand ?? (_saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        /// <summary>
        /// Gets the edit engine Command.
        /// </summary>
        public RelayCommand<LogBookWatchDetailViewModel> EditEngineConditionCommand
        {
            get
            {
                // The can-execute check requires a watch detail argument. The SelectedParameter
                // setter bypasses the command and calls EditEngineCondition(null) directly.
                return _editEngineConditionCommand ?? (_editEngineConditionCommand = new RelayCommand<LogBookWatchDetailViewModel>(this.EditEngineCondition, this.CanEditEngineCondition));
            }
        }

        /// <summary>
        /// Gets the cancel Command.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="EngineLogBookEquipmentTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="tabId">The id of the log book tab.</param>
        /// <param name="title">The tab title.</param>
        /// <param name="parentRaiseCommandChanges">Delegate Action to raise command changes of the parent object.</param>
        public EngineLogBookEquipmentTabViewModel(INavigationContext navigationContext, string tabId, string title, Action parentRaiseCommandChanges) : base(navigationContext, title)
        {
            // Only stores values; data loads later, when Refresh receives a vessel preview.
            _tabId = tabId;
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="EngineLogBookEquipmentTabViewModel" /> class for design mode.
        /// </summary>
        /// <remarks>Use for design to have a default view model instance in preview.</remarks>
        public EngineLogBookEquipmentTabViewModel()
        {
            // Design-time path: the sample title and sample vessel preview go through the normal
            // Refresh, so this still starts a load.
            this.Title = "MAIN ENGINE 1";

            this.Initialise();

            this.Refresh(new BaseScrollItem<VesselVoyagePreview>()
            {
                Entity = new VesselVoyagePreview()
                {
                    VesselId = "GLAS00012345"
                }
            });
        }

        #endregion

        #region Relay Command Methods

        /// <summary>
        /// Method to set ship engine room condition.
        /// </summary>
        /// <param name="timeslotId">The timeslot id.</param>
        private void SetShipEngineRoomCondition(string timeslotId)
        {
            // Stored first so that the load triggered below, directly or after saving, reselects
            // the timeslot whose conditions were just entered.
            this._savedShipConditionTimeslotId = timeslotId;
            
            // Unsaved edits are saved, and Save refreshes only after a successful save. Without
            // edits the tab reloads directly. Either path fetches the watch details again with the
            // updated conditions.
            if (this.CanSave())
            {
                this.Save();
            }
            else
            {
                this.Refresh(this.Parameter);
            }
        }

        /// <summary>
        /// Method to select the next parameter
        /// </summary>
        /// <param name="parameterValue">The measured parameter value</param>
        private void SelectNextParameter(string parameterValue)
        {
            // Writes the entered text into the current parameter's selected value, which is the
            // cell in the highlighted timeslot.
            if (this.SelectedMeasuringParameter != null)
            {
                decimal tempDecimal;

                // Parseable numbers are stored as the parsed decimal's string. Non-blank,
                // non-numeric text is read as a meter state description. Blank input is stored as
                // is, clearing the cell.
                if (decimal.TryParse(parameterValue, out tempDecimal))
                {
                    this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault().CurrentValue = tempDecimal.ToString();
                }
                else if (!string.IsNullOrWhiteSpace(parameterValue))
                {
                    // Returns the enum item name for the description; that name becomes
                    // CurrentValue and, parsed back to the enum, yields the key stored in
                    // RemarksId.
                    var meterState = EnumsHelper.GetEnumItemFromDescription(typeof(EngineLogBookMeterState), parameterValue);

                    this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault().CurrentValue = meterState;
                    this.SelectedMeasuringParameter.Values.Where(y => y.IsSelected).FirstOrDefault().RemarksId = EnumsHelper.GetKeyValue((EngineLogBookMeterState)Enum.Parse(typeof(EngineLogBookMeterState), meterState));
                }
                else
                {
                    this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault().CurrentValue = parameterValue;
                }
            }

            // Advances in this order: next parameter of the current component, else first
            // parameter of the next component, else first item of the next group. For example,
            // with component A holding P1 and P2 and component B holding P3, P1 moves to P2 and P2
            // moves to P3. At the last parameter of the last group nothing moves.
            if (this.SelectedComponentGroup.ComponentParameters is List<Component>)
            {
                // SkipWhile(x != current).Skip(1) yields the element right after the current one
                // by reference; FirstOrDefault gives null when the current one is last or not in
                // the list.
                if (this.SelectedComponent != null && (this.SelectedComponent.Parameters.SkipWhile(x => x != this.SelectedMeasuringParameter).Skip(1).FirstOrDefault() != null))
                {
                    this.SelectedMeasuringParameter = this.SelectedComponent.Parameters.SkipWhile(x => x != this.SelectedMeasuringParameter).Skip(1).FirstOrDefault();
                    // The new parameter's selected value is in the same timeslot, because the
                    // setter marked that timeslot in every group; assigning it repeats the
                    // setter's synchronisation.
                    this.SelectedParameter = this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault();
                }
                else if ((this.SelectedComponentGroup.ComponentParameters as List<Component>).SkipWhile(x => x != this.SelectedComponent).Skip(1).FirstOrDefault() != null)
                {
                    this.SelectedComponent = (this.SelectedComponentGroup.ComponentParameters as List<Component>).SkipWhile(x => x != this.SelectedComponent).Skip(1).FirstOrDefault();
                    this.SelectedMeasuringParameter = this.SelectedComponent.Parameters.FirstOrDefault();
                    this.SelectedParameter = this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault();
                }
                else if (this.ComponentGroups.SkipWhile(x => x != this.SelectedComponentGroup).Skip(1).FirstOrDefault() != null)
                {
                    // Moving to the next group, its first component and first parameter, or its
                    // first plain parameter, becomes current, depending on the group's shape.
                    this.SelectedComponentGroup = this.ComponentGroups.SkipWhile(x => x != this.SelectedComponentGroup).Skip(1).FirstOrDefault();

                    if (this.SelectedComponentGroup.ComponentParameters is List<Component>)
                    {
                        this.SelectedComponent = (this.SelectedComponentGroup.ComponentParameters as List<Component>).FirstOrDefault();
                        this.SelectedMeasuringParameter = this.SelectedComponent.Parameters.FirstOrDefault();
                        this.SelectedParameter = this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault();
                    }
                    else if (this.SelectedComponentGroup.ComponentParameters is List<Parameter>)
                    {
                        this.SelectedMeasuringParameter = (this.SelectedComponentGroup.ComponentParameters as List<Parameter>).FirstOrDefault();
                        this.SelectedParameter = this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault();
                    }
                }
            }
            else if (this.SelectedComponentGroup.ComponentParameters is List<Parameter>)
            {
                // In a plain parameter group there is no component level, so the step is next
                // parameter, else first item of the next group.
                if (((this.SelectedComponentGroup.ComponentParameters as List<Parameter>).SkipWhile(x => x != this.SelectedMeasuringParameter).Skip(1).FirstOrDefault() != null))
                {
                    this.SelectedMeasuringParameter = (this.SelectedComponentGroup.ComponentParameters as List<Parameter>).SkipWhile(x => x != this.SelectedMeasuringParameter).Skip(1).FirstOrDefault();
                    this.SelectedParameter = this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault();
                }
                else if (this.ComponentGroups.SkipWhile(x => x != this.SelectedComponentGroup).Skip(1).FirstOrDefault() != null)
                {
                    this.SelectedComponentGroup = this.ComponentGroups.SkipWhile(x => x != this.SelectedComponentGroup).Skip(1).FirstOrDefault();

                    if (this.SelectedComponentGroup.ComponentParameters is List<Component>)
                    {
                        this.SelectedComponent = (this.SelectedComponentGroup.ComponentParameters as List<Component>).FirstOrDefault();
                        this.SelectedMeasuringParameter = this.SelectedComponent.Parameters.FirstOrDefault();
                        this.SelectedParameter = this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault();
                    }
                    else if (this.SelectedComponentGroup.ComponentParameters is List<Parameter>)
                    {
                        this.SelectedMeasuringParameter = (this.SelectedComponentGroup.ComponentParameters as List<Parameter>).FirstOrDefault();
                        this.SelectedParameter = this.SelectedMeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault();
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Method to retrieve data.
        /// </summary>
        /// <returns>The loading task.</returns>
        private async Task LoadAsyncData()
        {
            // The busy counter is raised here and lowered in finally, so it drops again even when
            // a request is cancelled.
            this.AddIsBusy();

            // The previous token is released before one new token is made and shared by both
            // requests of this load.
            this.ReleaseCurrentCancelationToken();

            var cancelToken = this.CreateCurrentCancelationToken();

            try
            {
                // Watch details load first, then parameters, under one token, because the
                // read-only flags of the values depend on the watch details. A cancelled
                // request leaves its list unchanged instead of throwing, and the status is then
                // recomputed from whatever is held.
                await this.GetLogBookWatchDetails(cancelToken);
                await this.GetLogBookParameters(cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Beyond the status, this call also re-queries Save and Cancel and notifies the parent
            // callback.
            this.OnCurrentValueChanged();

            // Reselects the cell for the timeslot returned by engine condition editing. It takes
            // the first group's first item, that item's first parameter, and that parameter's
            // value for the stored timeslot. Each step is checked first, so an empty tree or a
            // missing timeslot leaves the selection alone. The setter then highlights that
            // timeslot across all groups.
            if (!string.IsNullOrWhiteSpace(this._savedShipConditionTimeslotId) &&
                this.ComponentGroups.FirstOrDefault() != null &&
                this.ComponentGroups.First().ComponentParameters.FirstOrDefault() != null &&
                this.ComponentGroups.First().ComponentParameters.First().GetParameters().FirstOrDefault() != null &&
                this.ComponentGroups.First().ComponentParameters.First().GetParameters().First().Values.Where(x => this._savedShipConditionTimeslotId.Equals(EnumsHelper.GetKeyValue(x.CurrentTimeSlot))).FirstOrDefault() != null)
            {
                this.SelectedParameter = this.ComponentGroups.First().ComponentParameters.First().GetParameters().First().Values.Where(x => this._savedShipConditionTimeslotId.Equals(EnumsHelper.GetKeyValue(x.CurrentTimeSlot))).First();
            }

            // The panel ends up visible only if it was hidden, a watch detail is selected, and
            // that detail's engine room condition is not the Resting description. A panel that was
            // visible is set hidden.
            this.EngineLogBookParameterDetails.IsVisible = this.EngineLogBookParameterDetails != null && !this.EngineLogBookParameterDetails.IsVisible && 
                this.LogBookWatchDetails.Where(x => x.IsSelected).FirstOrDefault() != null &&
                !EnumsHelper.GetDescription(EngineLogBookMeterState.Resting).Equals(this.LogBookWatchDetails.Where(x=>x.IsSelected).FirstOrDefault().EngineRoomCondition);
        }

        /// <summary>
        /// Asynchronous method to retrieve log book parameters.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetLogBookParameters(CancellationToken cancelToken)
        {
            // Stays null when the request is cancelled, which leaves the current groups in place.
            List<EngineLogBookParameter> engineLogBookParameters = null;

            try
            {
                engineLogBookParameters = await this.VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookParameter(new GetEngineLogBookParameterRequest { VesselId = this._vesselId, TabId = this._tabId, LogDate = this._logDate }, cancelToken);
            }
            catch (OperationCanceledException) { }


            if (engineLogBookParameters != null)
            {
                // Distinct on anonymous types compares all members, so rows (G1,"Cooling"),
                // (G1,"Cooling"), (G2,"Fuel") give two groups, G1 then G2, in row order.
                ComponentGroups = engineLogBookParameters.Select(x => new { x.ComponentGroupId, x.ComponentGroupName }).Distinct().Select(x => new ComponentGroup() { ComponentGroupId = x.ComponentGroupId, Name = x.ComponentGroupName }).ToList();

                if (this.ComponentGroups != null)
                {
                    this.ComponentGroups.ForEach(x =>
                    {
                        // A group becomes a plain parameter group when any of its rows has a blank
                        // ComponentId. In that case all its rows, including any that carry a
                        // component id, are flattened into parameters.
                        x.HasParameter = engineLogBookParameters.Any(y => y.ComponentGroupId.Equals(x.ComponentGroupId) && string.IsNullOrWhiteSpace(y.ComponentId));

                        if (x.HasParameter)
                        {
                            // Parameters of plain groups keep row order, while parameters under
                            // components are sorted by name.
                            x.ComponentParameters = engineLogBookParameters.Where(y => y.ComponentGroupId.Equals(x.ComponentGroupId)).Select(y => new { y.ParameterId, y.ParameterName, y.MeasurementUnit }).Distinct().Select(y => new Parameter() { ComponentParameterId = y.ParameterId, Name = y.ParameterName, Unit = y.MeasurementUnit }).ToList();
                            (x.ComponentParameters as List<Parameter>).ForEach(y =>
                            {
                                // Each row becomes one timeslot cell. TimeSlotId is mapped to the
                                // enum item name and then parsed. A non-null remarks id becomes
                                // the meter state name; otherwise the number is formatted "0.##",
                                // so 7.00 gives "7" and 12.5 gives "12.5", and a missing number
                                // stays null. The cell receives OnCurrentValueChanged and
                                // SetCurrentValueOnHoursRunChanged as callbacks.
                                y.Values = engineLogBookParameters.Where(z => z.ComponentGroupId.Equals(x.ComponentGroupId) && z.ParameterId.Equals(y.ComponentParameterId)).Select(z => new ParameterValue(this.NavigationContext, this.OnCurrentValueChanged, this.SetCurrentValueOnHoursRunChanged)
                                {
                                    LogBookDetailId = z.EngineLogBookDetailId,
                                    LogBookId = z.EngineLogBookId,
                                    RemarksId = z.EngineLogBookDefaultRemarksId,
                                    CurrentTimeSlot = (TimeSlot)Enum.Parse(typeof(TimeSlot), EnumsHelper.GetEnumItemFromKeyValue(typeof(TimeSlot),z.TimeSlotId)),
                                    MinimumValue = z.MinimumValue,
                                    MaximumValue = z.MaximumValue,
                                    CurrentValue = z.EngineLogBookDefaultRemarksId != null ? ((EngineLogBookMeterState)Enum.Parse(typeof(EngineLogBookMeterState), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineLogBookMeterState), z.EngineLogBookDefaultRemarksId))).ToString() : !z.ParameterValue.HasValue ? null : z.ParameterValue.Value.ToString("0.##"),
                                    VesselParameterId = z.ParameterId,
                                    IsLoaded = true,
                                    IsReadOnly = !this.IsTabReadOnly && !string.IsNullOrWhiteSpace(z.EngineLogBookId) && (this.LogBookWatchDetails.Any(p => !string.IsNullOrWhiteSpace(p.EngineLogBookId) && p.EngineLogBookId.Equals(z.EngineLogBookId) && !string.IsNullOrWhiteSpace(p.LogBookCreatedById) && p.LogBookCreatedById.Equals(this.LoggedInUserId)) || EnumsHelper.GetKeyValue(UserSecurityRole.ChiefEngineer).Contains(this.LoggedInUserRoleId)) ? !string.IsNullOrWhiteSpace(z.EngineLogBookDefaultRemarksId) && z.EngineLogBookDefaultRemarksId.Equals(EnumsHelper.GetKeyValue(EngineLogBookMeterState.OnDuty)) : true,
                                    EngineLogBookParameterId = z.EngineLogBookParameterId,
                                    ManufacturerMinimumValue = z.ManufacturerMinimumValue,
                                    ManufacturerMaximumValue = z.ManufacturerMaximumValue,
                                    ParameterName = z.ParameterName
                                }).ToList();

                                // Validation rules are added only after every property of the cell
                                // has been assigned.
                                y.Values.ForEach(l =>
                                {
                                    l.AddValidationRules();
                                });
                            });
                        }
                        else
                        {
                            // Components come from distinct (ComponentId, ComponentName) pairs
                            // within the group, in row order.
                            x.ComponentParameters = engineLogBookParameters.Where(y => y.ComponentGroupId.Equals(x.ComponentGroupId)).Select(y => new { y.ComponentId, y.ComponentName }).Distinct().Select(y => new Component() { ComponentParameterId = y.ComponentId, Name = y.ComponentName }).ToList();
                            (x.ComponentParameters as List<Component>).ForEach(y =>
                            {
                                // Only rows of this group and this component feed the parameter
                                // list, which is then ordered by parameter name.
                                y.Parameters = engineLogBookParameters.Where(z => z.ComponentGroupId.Equals(x.ComponentGroupId) && z.ComponentId.Equals(y.ComponentParameterId)).Select(z => new { z.ParameterId, z.ParameterName, z.MeasurementUnit }).Distinct().Select(z => new Parameter() { ComponentParameterId = z.ParameterId, Name = z.ParameterName, Unit = z.MeasurementUnit }).OrderBy(parameter => parameter.Name).ToList();
                                y.Parameters.ForEach(z =>
                                {
                                    // A cell is editable only when the tab is not read-only, the
                                    // row has a log book id, and either a watch detail with that
                                    // log book id was created by the user or the user's role id is
                                    // contained in the ChiefEngineer key. Even then a cell whose
                                    // remark is the OnDuty key stays read-only. For example, on a
                                    // writable tab, a row with log "L1" started by the user and no
                                    // remark is editable, while a row with no log book id is
                                    // read-only.
                                    z.Values = engineLogBookParameters.Where(i => i.ComponentGroupId.Equals(x.ComponentGroupId) && i.ComponentId.Equals(y.ComponentParameterId) && i.ParameterId.Equals(z.ComponentParameterId)).Select(i => new ParameterValue(this.NavigationContext, this.OnCurrentValueChanged, this.SetCurrentValueOnHoursRunChanged)
                                    {
                                        LogBookDetailId = i.EngineLogBookDetailId,
                                        LogBookId = i.EngineLogBookId,
                                        RemarksId = i.EngineLogBookDefaultRemarksId,
                                        CurrentTimeSlot = (TimeSlot)Enum.Parse(typeof(TimeSlot), EnumsHelper.GetEnumItemFromKeyValue(typeof(TimeSlot), i.TimeSlotId)),
                                        MinimumValue = i.MinimumValue,
                                        MaximumValue = i.MaximumValue,
                                        CurrentValue = i.EngineLogBookDefaultRemarksId != null ? ((EngineLogBookMeterState)Enum.Parse(typeof(EngineLogBookMeterState), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineLogBookMeterState), i.EngineLogBookDefaultRemarksId))).ToString() : !i.ParameterValue.HasValue ? null : i.ParameterValue.Value.ToString("0.##"),
                                        VesselParameterId = i.ParameterId,
                                        IsLoaded = true,
                                        IsReadOnly = !this.IsTabReadOnly && !string.IsNullOrWhiteSpace(i.EngineLogBookId) && (this.LogBookWatchDetails.Any(p => !string.IsNullOrWhiteSpace(p.EngineLogBookId) && p.EngineLogBookId.Equals(i.EngineLogBookId) && !string.IsNullOrWhiteSpace(p.LogBookCreatedById) && p.LogBookCreatedById.Equals(this.LoggedInUserId)) || EnumsHelper.GetKeyValue(UserSecurityRole.ChiefEngineer).Contains(this.LoggedInUserRoleId)) ? !string.IsNullOrWhiteSpace(i.EngineLogBookDefaultRemarksId) && i.EngineLogBookDefaultRemarksId.Equals(EnumsHelper.GetKeyValue(EngineLogBookMeterState.OnDuty)) : true,
                                        EngineLogBookParameterId = i.EngineLogBookParameterId,
                                        ManufacturerMinimumValue = i.ManufacturerMinimumValue,
                                        ManufacturerMaximumValue = i.ManufacturerMaximumValue,
                                        ParameterName = i.ParameterName
                                    }).ToList();

                                    z.Values.ForEach(l =>
                                    {
                                        l.AddValidationRules();
                                    });
                                });
                            });
                        }
                    });

                    // Only the group is preselected; component, measuring parameter and cell stay
                    // as they were until a cell is selected.
                    this.SelectedComponentGroup = this.ComponentGroups.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Set the completion status of the tab item.
        /// </summary>
        private void SetTabCompletionStatus()
        {
            // Without any started timeslot, the tab and every group are NotStarted.
            if (!this.LogBookWatchDetails.Any(x => !string.IsNullOrWhiteSpace(x.EngineLogBookId)))
            {
                this.Status = CompletionStatus.NotStarted;

                if (this.ComponentGroups != null)
                {
                    this.ComponentGroups.ForEach(x => x.Status = CompletionStatus.NotStarted);
                }
            }
            else
            {
                // Each started timeslot becomes Done when no cell of that timeslot is blank in any
                // group, and NotDone otherwise. Its status is left untouched while ComponentGroups
                // is null.
                this.LogBookWatchDetails.Where(x => !string.IsNullOrWhiteSpace(x.EngineLogBookId)).ToList().ForEach(x =>
                {
                    bool isTimeslotFilled = true;

                    if (this.ComponentGroups != null)
                    {
                        this.ComponentGroups.ForEach(y =>
                        {
                            if (y.HasParameter)
                            {
                                isTimeslotFilled = isTimeslotFilled &&
                                    !(y.ComponentParameters as List<Parameter>).Any(z => z.Values.Any(i => string.IsNullOrWhiteSpace(i.CurrentValue) && (x.TimeSlotId == EnumsHelper.GetKeyValue(i.CurrentTimeSlot))));
                            }
                            else
                            {
                                isTimeslotFilled = isTimeslotFilled &&
                                !(y.ComponentParameters as List<Component>).Any(z => z.Parameters.Any(i => i.Values.Any(j => string.IsNullOrWhiteSpace(j.CurrentValue) && (x.TimeSlotId == EnumsHelper.GetKeyValue(j.CurrentTimeSlot)))));
                            }
                        });

                        x.Status = isTimeslotFilled ? CompletionStatus.Done : CompletionStatus.NotDone;
                    }
                });

                if (this.ComponentGroups != null)
                {
                    // A group is NotDone when any of its cells in a started timeslot is blank.
                    // Blank cells of timeslots that have no log book id do not count. For example,
                    // if only timeslot A is started, a blank cell in B leaves the group Done.
                    this.ComponentGroups.ForEach(x =>
                    {
                        if (x.HasParameter)
                        {
                            x.Status = (x.ComponentParameters as List<Parameter>).Any(y => y.Values.Any(z => string.IsNullOrWhiteSpace(z.CurrentValue) && this.LogBookWatchDetails.Where(i => !string.IsNullOrWhiteSpace(i.EngineLogBookId)).Select(i => i.TimeSlotId).Contains(EnumsHelper.GetKeyValue(z.CurrentTimeSlot)))) ? CompletionStatus.NotDone : CompletionStatus.Done;
                        }
                        else
                        {
                            x.Status = (x.ComponentParameters as List<Component>).Any(y => y.Parameters.Any(z => z.Values.Any(i => string.IsNullOrWhiteSpace(i.CurrentValue) && this.LogBookWatchDetails.Where(j => !string.IsNullOrWhiteSpace(j.EngineLogBookId)).Select(j => j.TimeSlotId).Contains(EnumsHelper.GetKeyValue(i.CurrentTimeSlot))))) ? CompletionStatus.NotDone : CompletionStatus.Done;
                        }
                    });
                }

                // Every group is now Done or NotDone, so the tab is NotDone when any group is
                // NotDone and Done otherwise, including for an empty list. With null groups the
                // tab status stays as it was.
                if (this.ComponentGroups != null && this.ComponentGroups.Any(x => x.Status == CompletionStatus.NotDone))
                {
                    this.Status = CompletionStatus.NotDone;
                }
                else if (this.ComponentGroups != null && this.ComponentGroups.All(x => x.Status == CompletionStatus.Done))
                {
                    this.Status = CompletionStatus.Done;
                }
            }
        }

        /// <summary>
        /// Delegate action for current value changed.
        /// </summary>
        private void OnCurrentValueChanged()
        {
            // Recomputes statuses first, then re-queries this tab's Save and Cancel, then notifies
            // the parent.
            this.SetTabCompletionStatus();
            this.RaiseCommandChanges();

            if (this._parentRaiseCommandChanges != null)
            {
                this._parentRaiseCommandChanges.Invoke();
            }
        }

        /// <summary>
        /// Delegate action for set current value on hours run changed.
        /// </summary>
        /// <param name="listOfParametersToChange">The parameters whose values changed.</param>
        private void SetCurrentValueOnHoursRunChanged(List<EngineLogBookDetailMain> listOfParametersToChange)
        {
            // Each changed detail updates every cell, in all groups, whose VesselParameterId and
            // LogBookId both match it. The same parameter under a different log book is not
            // touched.
            if (listOfParametersToChange.Any())
            {
                listOfParametersToChange.ForEach(parameter =>
                {
                    this.ComponentGroups.ForEach(z =>
                    {
                        if (z.HasParameter)
                        {
                            (z.ComponentParameters as List<Parameter>).ForEach(p =>
                            {
                                p.Values.ForEach(t =>
                                {
                                    if (parameter.VesselParameterId.Equals(t.VesselParameterId) && parameter.LogBookId.Equals(t.LogBookId))
                                    {
                                        // Same value mapping as loading. The cell becomes
                                        // read-only whenever the detail carries any non-null
                                        // remarks id.
                                        t.IsLoaded = false;
                                        t.CurrentValue = !string.IsNullOrWhiteSpace(parameter.RemarksId) ? ((EngineLogBookMeterState)Enum.Parse(typeof(EngineLogBookMeterState), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineLogBookMeterState), parameter.RemarksId))).ToString() : !parameter.ParameterValue.HasValue ? null : parameter.ParameterValue.Value.ToString("0.##");
                                        t.IsReadOnly = parameter.RemarksId != null;
                                    }
                                });
                            });
                        }
                        else
                        {
                            (z.ComponentParameters as List<Component>).ForEach(p =>
                            {
                                p.Parameters.ForEach(t =>
                                {
                                    t.Values.ForEach(s =>
                                    {
                                        if (parameter.VesselParameterId.Equals(s.VesselParameterId) && parameter.LogBookId.Equals(s.LogBookId))
                                        {
                                            s.IsLoaded = false;
                                            s.CurrentValue = !string.IsNullOrWhiteSpace(parameter.RemarksId) ? ((EngineLogBookMeterState)Enum.Parse(typeof(EngineLogBookMeterState), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineLogBookMeterState), parameter.RemarksId))).ToString() : !parameter.ParameterValue.HasValue ? null : parameter.ParameterValue.Value.ToString("0.##");
                                            s.IsReadOnly = parameter.RemarksId != null;
                                        }
                                    });
                                });
                            });
                        }
                    });
                });
            }
        }  

        /// <summary>
        /// Fetches the watch details for the vessel and log date. A cancelled request leaves the
        /// current list unchanged; otherwise each item is wrapped in a LogBookWatchDetailViewModel
        /// with this navigation context.
        /// </summary>
        private async Task GetLogBookWatchDetails(CancellationToken cancelToken)
        {
            List<LogBookWatchDetail> logBookWatch = null;

            try
            {
                logBookWatch = await this.VMService.DataService.VesselServiceCoreAPI.GetLogBookWatchDetail(new EngineLogDetailsRequest { VesselId = this._vesselId, LogDate = this._logDate }, cancelToken);
            }
            catch (OperationCanceledException) { }



            if (logBookWatch != null)
            {
                this.LogBookWatchDetails = logBookWatch.Select(x => new LogBookWatchDetailViewModel(x, this.NavigationContext)).ToList();   
            }
        }

        /// <summary>
        /// Reading the command properties creates the commands when needed, so both are always
        /// re-queried.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }

            if (this.CancelCommand != null)
            {
                this.CancelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Method to execute the <see cref="CancelCommand"/>.
        /// </summary>
        private void Cancel()
        {
            //Clear IsDirty
            this.ComponentGroupsClearIsDirty();

            // Local edits are discarded by clearing the dirty flags and reloading from the
            // service. Refresh reloads only when Parameter is a vessel preview with a vessel id.
            this.Refresh(this.Parameter);

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the flag IsDirty within the component groups.
        /// </summary>
        private void ComponentGroupsClearIsDirty()
        {
            // Only cells currently flagged dirty are cleared, in both kinds of groups.
            this.ComponentGroups.ForEach(x =>
            {
                if (x.ComponentParameters is List<Component>)
                {
                    (x.ComponentParameters as List<Component>).ForEach(y =>
                    {
                        y.Parameters.ForEach(z => z.Values.Where(i => i.IsDirty).ToList().ForEach(i => { i.ClearIsDirty(); }));
                    });
                }
                else if (x.ComponentParameters is List<Parameter>)
                {
                    (x.ComponentParameters as List<Parameter>).ForEach(y => y.Values.Where(z => z.IsDirty).ToList().ForEach(z => { z.ClearIsDirty(); }));
                }
            });
        }

        /// <summary>
        /// Whether the <see cref="CancelCommand"/> can be executed.
        /// </summary>
        private bool CanCancel()
        {
            // Enabled only while the navigation context reports unsaved changes.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Method to execute the <see cref="SaveCommand"/>.
        /// </summary>
        private async void Save()
        {
            // Runs in two passes over all groups: validate every dirty cell first, then collect
            // the dirty cells into save details only if all of them passed.
            this.AddIsBusy();

            List<EngineLogBookDetail> logBookDetails = new List<EngineLogBookDetail>();

        bool isAllLogBookDetailsValid = true;

            if (this.ComponentGroups != null)
            {
                this.ComponentGroups.ForEach(x =>
                {
                    if (x.ComponentParameters is List<Component>)
                    {
                        (x.ComponentParameters as List<Component>).ForEach(y =>
                        {
                            y.Parameters.ForEach(z =>
                            { 
                                z.Values.Where(i=> i.IsDirty).ToList().ForEach(i =>
                                {
                                    // &= does not short-circuit, so Validate runs on every dirty
                                    // cell even after an earlier one failed.
                                    isAllLogBookDetailsValid &= i.Validate();
                                });
                            });
                        });
                    }
                    else if (x.ComponentParameters is List<Parameter>)
                    {
                        (x.ComponentParameters as List<Parameter>).ForEach(y =>
                        {
                            y.Values.Where(z => z.IsDirty).ToList().ForEach(z =>
                            {
                                isAllLogBookDetailsValid &= z.Validate();
                            });
                        });
                    }
                });
            }

            if (isAllLogBookDetailsValid)
            {
                if (this.ComponentGroups != null)
                {
                    this.ComponentGroups.ForEach(x =>
                    {
                        decimal tempDecimal;

                        if (x.ComponentParameters is List<Component>)
                        {
                            (x.ComponentParameters as List<Component>).ForEach(y =>
                            {
                                y.Parameters.ForEach(z =>
                                {
                                    z.Values.Where(i => i.IsDirty).ToList().ForEach(i =>
                                    {
                                        // A numeric value is sent only when the cell has no
                                        // remarks id and its text parses. For example, blank
                                        // RemarksId and CurrentValue "12.5" send 12.5, while a
                                        // cell carrying the OnDuty key sends null plus that
                                        // RemarksId. VesselParameterId comes from the owning
                                        // parameter.
                                        logBookDetails.Add(new EngineLogBookDetail()
                                        {
                                            LogBookDetailId = i.LogBookDetailId,
                                            LogBookId = i.LogBookId,
                                            ParameterValue = string.IsNullOrWhiteSpace(i.RemarksId) && decimal.TryParse(i.CurrentValue, out tempDecimal) ? tempDecimal : null,
                                            RemarksId = i.RemarksId,
                                            VesselParameterId = z.ComponentParameterId
                                        });
                                    });
                                });
                            });
                        }
                        else if (x.ComponentParameters is List<Parameter>)
                        {
                            (x.ComponentParameters as List<Parameter>).ForEach(y =>
                            {
                                y.Values.Where(z => z.IsDirty).ToList().ForEach(z =>
                                {
                                    logBookDetails.Add(new EngineLogBookDetail()
                                    {
                                        LogBookDetailId = z.LogBookDetailId,
                                        LogBookId = z.LogBookId,
                                        ParameterValue = string.IsNullOrWhiteSpace(z.RemarksId) && decimal.TryParse(z.CurrentValue, out tempDecimal) ? tempDecimal : null,
                                        RemarksId = z.RemarksId,
                                        VesselParameterId = y.ComponentParameterId
                                    });
                                });
                            });
                        }
                    });
                }
            }

            // Nothing is sent when no cell is dirty or any dirty cell failed validation.
            if (logBookDetails.Any() && isAllLogBookDetailsValid)
            {
                UpdateResponse<List<EngineLogBookDetailMain>> saveResponse = null;

                this.ReleaseCurrentCancelationToken();

                try
                {
                    // A fresh token is created for the save after the previous one is released.
                    saveResponse = await this.VMService.DataService.VesselServiceCoreAPI.SaveEngineLogBookDetail(logBookDetails, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                { }

                // A cancelled save leaves the response null, so dirty flags and entered values are
                // kept for another try.
                if (saveResponse != null)
                {
                    //clear IsDirty
                    this.ComponentGroupsClearIsDirty();

                    this.Refresh(this.Parameter);

                    this.RaiseCommandChanges();
                }
            }

            // The busy counter is lowered on every path that reaches the end, whether or not
            // anything was sent.
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Whether the <see cref="SaveCommand"/> can be executed.
        /// </summary>
        private bool CanSave()
        {
            // Same rule as Cancel: saving is possible only while the navigation context is dirty.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Method to execute the <see cref="EditEngineConditionCommand"/>.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void EditEngineCondition(LogBookWatchDetailViewModel param)
        {
            // A command argument is matched to a watch detail by its TimeSlotId. With no argument,
            // the selected cell's timeslot key is used.
            if (this.LogBookWatchDetails != null)
            {
                LogBookWatchDetailViewModel selectedWatchDetail = null;

                if (param != null)
                {
                    selectedWatchDetail = this.LogBookWatchDetails.Where(x => x.TimeSlotId.Equals(param.TimeSlotId)).FirstOrDefault();
                }
                else if (this.SelectedParameter != null)
                {
                    selectedWatchDetail = this.LogBookWatchDetails.Where(x => x.TimeSlotId.Equals(EnumsHelper.GetKeyValue(this.SelectedParameter.CurrentTimeSlot))).FirstOrDefault();
                }

                // On a read-only tab or when no watch detail matches, nothing is selected and no
                // navigation happens.
                if (selectedWatchDetail != null && !this.IsTabReadOnly)
                {
                    selectedWatchDetail.IsSelected = true;

                    // A command call always navigates. A selection call navigates only when the
                    // ship or engine room condition is still blank, which prompts for missing
                    // conditions once.
                    if (param == null)
                    {
                        if (string.IsNullOrWhiteSpace(selectedWatchDetail.ShipCondition) || string.IsNullOrWhiteSpace(selectedWatchDetail.EngineRoomCondition))
                        {
                            this.NavigateEngineLogBook(selectedWatchDetail);
                        }
                    }
                    else
                    {
                        this.NavigateEngineLogBook(selectedWatchDetail);
                    }
                }
            }
        }

        /// <summary>
        /// Method to navigate to the Engine Log Book module for the selected timeslot.
        /// </summary>
        /// <param name="selectedWatchDetail">The selected watch detail.</param>
        private void NavigateEngineLogBook(LogBookWatchDetailViewModel selectedWatchDetail)
        {
            // Blocks editing a started timeslot that someone else initiated, unless the user's
            // role id is contained in the ChiefEngineer key. A timeslot without a log book id is
            // always allowed on a writable tab.
            if (!this.IsTabReadOnly &&
                !string.IsNullOrWhiteSpace(selectedWatchDetail.EngineLogBookId) &&
                !EnumsHelper.GetKeyValue(UserSecurityRole.ChiefEngineer).Contains(this.LoggedInUserRoleId) &&
                !this.LogBookWatchDetails.Any(p => !string.IsNullOrWhiteSpace(p.LogBookCreatedById) &&
                                                p.LogBookCreatedById.Equals(this.LoggedInUserId) &&
                                                !string.IsNullOrWhiteSpace(p.EngineLogBookId) &&
                                                p.EngineLogBookId.Equals(selectedWatchDetail.EngineLogBookId)))
            {
                this.VMService.DialogService.Alert(string.Format("Timeslot {0} cannot be edited because it was not initiated by the current user.",
                    selectedWatchDetail.TimeSlotDescription));
                return;
            }

            // The log id, log date and timeslot come from the watch detail; the vessel id comes
            // from the last loading Refresh.
            var engineLogBook = new EngineLogBookMain
            {
                LogId = selectedWatchDetail.EngineLogBookId,
                LogDate = selectedWatchDetail.LogDate,
                VesselId = this._vesselId,
                TimeSlotId = selectedWatchDetail.TimeSlotId
            };

            // SetShipEngineRoomCondition is passed as the return callback; it receives a timeslot
            // id, which it stores before saving or reloading.
            this.VMService.ModuleNavigationService.EngineLogBook.EngineLogBookNavigateEngineCondition(this.NavigationContext, engineLogBook, this.SetShipEngineRoomCondition);
        }

        private bool CanEditEngineCondition(LogBookWatchDetailViewModel param)
        {
            // The SelectedParameter setter calls EditEngineCondition directly and does not go
            // through this check.
            return param != null;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Method to refresh the view model with the new parameters
        /// </summary>
        /// <param name="parameter">The new parameter</param>
        public override void Refresh(object parameter)
        {
            // Only a vessel preview with a non-blank vessel id starts a load; any other parameter
            // just makes sure the details panel exists.
            BaseScrollItem<VesselVoyagePreview> parameterVesselVoyagePreview = null;

            if (parameter is BaseScrollItem<VesselVoyagePreview>)
            {
                parameterVesselVoyagePreview = parameter as BaseScrollItem<VesselVoyagePreview>;
            }

            if (parameterVesselVoyagePreview != null && !string.IsNullOrWhiteSpace(parameterVesselVoyagePreview.Entity.VesselId))
            {
                this._vesselId = (parameterVesselVoyagePreview.Entity).VesselId;
                this._logDate = (parameterVesselVoyagePreview.Entity).LogDate;

                // The load is started but not awaited, so Refresh returns once LoadAsyncData
                // reaches its first pending await.
                var pageTask = this.LoadAsyncData();
            }

            // The details panel is created only once, hidden and disabled, and receives
            // SelectNextParameter as its callback.
            if (this.EngineLogBookParameterDetails == null)
            {
                this.EngineLogBookParameterDetails = new EngineLogBookParameterDetailsViewModel(this.NavigationContext, this.SelectNextParameter);
                this.EngineLogBookParameterDetails.IsVisible = false;
                this.EngineLogBookParameterDetails.IsEnabled = false;
            }
        }

        /// <summary>
        /// Method to clean up the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Each group is cleaned up before the list is cleared and released.
            if (this._componentGroups != null)
            {
                this._componentGroups.ForEach(x => x.Cleanup());
                this._componentGroups.Clear();
                this._componentGroups = null;
            }

            // The selected items are cleaned up and released through their fields.
            if (this._selectedComponentGroup != null)
            {
                this._selectedComponentGroup.Cleanup();
                this._selectedComponentGroup = null;
            }

            if (this._selectedComponent != null)
            {
                this._selectedComponent.Cleanup();
                this._selectedComponent = null;
            }

            if (this._selectedMeasuringParameter != null)
            {
                this._selectedMeasuringParameter.Cleanup();
                this._selectedMeasuringParameter = null;
            }

            if (this._selectedParameter != null)
            {
                this._selectedParameter.Cleanup();
                this._selectedParameter = null;
            }

            // The details panel is cleaned up through the field, which also releases the
            // SelectNextParameter callback it holds.
            if (this._engineLogBookParameterDetails != null)
            {
                _engineLogBookParameterDetails.Cleanup();
                this._engineLogBookParameterDetails = null;
            }

            // Each watch detail view model is cleaned up before its list is cleared.
            if (this._logBookWatchDetails != null)
            {
                this._logBookWatchDetails.ForEach(x => x.Cleanup());
                this._logBookWatchDetails.Clear();
                this._logBookWatchDetails = null;
            }       

            // Dropping the commands and the parent callback lets the getters build fresh commands
            // if the instance is read again; base cleanup runs last.
            this._saveCommand = null;
            this._cancelCommand = null;
            this._parentRaiseCommandChanges = null;
            this._editEngineConditionCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
