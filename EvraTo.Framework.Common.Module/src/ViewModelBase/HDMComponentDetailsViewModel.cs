/*
 * Wraps an HDMComponentDetails record for editing. Each property reads and writes straight through
 * to the wrapped entity, records changes through AddConditionalIsDirty and raises change
 * notifications. At construction, OnInitialised works out which counter-reading panels show,
 * whether a warranty is present and whether work orders hold jobs tied to each counter kind, then
 * registers the name and warranty-date validation rules. The three counter flags pass through
 * changing and changed hooks that refuse to clear a counter with mapped jobs, show an alert, call
 * the matching Action callback and broadcast the new value over the MvvmLight messenger.
 * ExecuteSave forces the record undeleted and sends it to the vessel HDM service.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HDMComponentDetailsViewModel : BaseEntityWrapper<HDMComponentDetails>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HDMComponentDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HDMComponentDetails(), context, true)
        {
            // OnInitialised runs after the base constructor has attached the entity, because it
            // reads counter flags, PgrId, PtrId and work orders through it. Every constructor ends
            // with this call.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMComponentDetailsViewModel(HDMComponentDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HDMComponentDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new HDMComponentDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record, marked new or not, with change tracking from the start or not.
        /// </summary>
        public HDMComponentDetailsViewModel(HDMComponentDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew, bool isStartMarkingDirty = true)
            : base(entity, context, isNew, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region PROPERTIES

        public string VesId
        {
            get
            {
                // A null Entity reads as null here, and the setter below ignores writes. The bool
                // properties read false and WarrantyEndDate reads null in the same case.
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals keeps the record from being marked dirty when the same value is
                    // written back. The notification below still fires either way, and every
                    // property in this region follows this pattern.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string PgrId
        {
            get
            {
                return Entity == null ? null : Entity.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string PtrId
        {
            get
            {
                return Entity == null ? null : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string PtrParentId
        {
            get
            {
                return Entity == null ? null : Entity.PtrParentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrParentId, value))
                    {
                        Entity.PtrParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrParentId);
                }
            }
        }

        public string ComponentCode
        {
            get
            {
                return Entity == null ? null : Entity.ComponentCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string Position
        {
            get
            {
                return Entity == null ? null : Entity.Position;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string DepartmentId
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string Designer
        {
            get
            {
                return Entity == null ? null : Entity.Designer;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string DesignerId
        {
            get
            {
                return Entity == null ? null : Entity.DesignerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }

        public string MakerName
        {
            get
            {
                return Entity == null ? null : Entity.MakerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        public string MakerId
        {
            get
            {
                return Entity == null ? null : Entity.MakerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string ModelType
        {
            get
            {
                return Entity == null ? null : Entity.ModelType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModelType, value))
                    {
                        Entity.ModelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelType);
                }
            }
        }

        public string ModelTypeId
        {
            get
            {
                return Entity == null ? null : Entity.ModelTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModelTypeId, value))
                    {
                        Entity.ModelTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelTypeId);
                }
            }
        }

        public string SerialNumber
        {
            get
            {
                return Entity == null ? null : Entity.SerialNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string AlternateName
        {
            get
            {
                return Entity == null ? null : Entity.AlternateName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateName);
                }
            }
        }

        public string AlternativeNumberId
        {
            get { return Entity == null ? null : Entity.AlternativeNumberId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternativeNumberId, value))
                    {
                        Entity.AlternativeNumberId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNumberId);
                }
            }
        }

        public string AlternativeNumber
        {
            get { return Entity == null ? null : Entity.AlternativeNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }

        /// <summary>
        /// ExecuteSave overwrites this with false on the entity before every save.
        /// </summary>
        public bool Deleted
        {
            get { return Entity == null ? false : Entity.Deleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public bool IsActive
        {
            get { return Entity == null ? false : Entity.IsActive; }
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

        public bool IsCritical
        {
            get { return Entity == null ? false : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public bool IsEventCounter
        {
            get { return Entity == null ? false : Entity.IsEventCounter; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook may set value back to the current state when event-based
                    // jobs exist. The comparison below then finds no change, so nothing is stored
                    // or marked dirty, but the notification still fires and a bound check box
                    // returns to checked.
                    OnIsEventCounterChanging(ref value);

                    if (!Equals(Entity.IsEventCounter, value))
                    {
                        Entity.IsEventCounter = value;
                        AddConditionalIsDirty();

                        // Called only after a real change has been stored, so the callback and the
                        // messenger broadcast run once for each actual toggle.
                        OnIsEventCounterChanged();
                    }
                    RaisePropertyChanged(() => IsEventCounter);
                }
            }
        }

        public bool IsRevolutionCounter
        {
            get { return Entity == null ? false : Entity.IsRevolutionCounter; }
            set
            {
                if (Entity != null)
                {
                    // Same flow as IsEventCounter: the hook may cancel clearing the flag when
                    // revolution-based jobs are mapped.
                    OnIsRevolutionCounterChanging(ref value);

                    if (!Equals(Entity.IsRevolutionCounter, value))
                    {
                        Entity.IsRevolutionCounter = value;
                        AddConditionalIsDirty();

                        OnIsRevolutionCounterChanged();
                    }
                    RaisePropertyChanged(() => IsRevolutionCounter);
                }
            }
        }

        public bool IsRunningHoursCounter
        {
            get { return Entity == null ? false : Entity.IsRunningHoursCounter; }
            set
            {
                if (Entity != null)
                {
                    // Same flow as IsEventCounter: the hook may cancel clearing the flag when
                    // running-hour-based jobs are mapped.
                    OnIsRunningHoursCounterChanging(ref value);

                    if (!Equals(Entity.IsRunningHoursCounter, value))
                    {
                        Entity.IsRunningHoursCounter = value;
                        AddConditionalIsDirty();

                        OnIsRunningHoursCounterChanged();
                    }
                    RaisePropertyChanged(() => IsRunningHoursCounter);
                }
            }
        }

        public string Remarks
        {
            get { return Entity == null ? null : Entity.Remarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Its validation rule in CreateValidations requires a value only while IsWarantyPresent is
        /// true.
        /// </summary>
        public DateTime? WarrantyEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.WarrantyEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarrantyEndDate, value))
                    {
                        Entity.WarrantyEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarrantyEndDate);
                }
            }
        }

        public string MlaIdIconType
        {
            get { return Entity == null ? null : Entity.MlaIdIconType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdIconType, value))
                    {
                        Entity.MlaIdIconType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdIconType);
                }
            }
        }

        #endregion PROPERTIES

        #region EVENTS

        /// <summary>
        /// Callbacks assigned from outside and invoked only when non-null. The first runs when
        /// IsCaptureCounterReadings changes through its setter. The others run after the matching
        /// counter flag has really changed and was not forced back.
        /// </summary>
        public Action OnIsCaptureCounterReadingsChange;
        public Action OnRunningHoursSelectionChanged;
        public Action OnRevolutionSelectionChanged;
        public Action OnEventsSelectionChanged;

        #endregion EVENTS

        #region PRIVATE VARIABLES

        /// <summary>
        /// Set from work-order intervals in OnInitialised. Once a per-counter flag is true, its
        /// counter cannot be cleared through the property setter. _hasCounterJobsMapped becomes
        /// true when any of the three is true.
        /// </summary>
        private bool _hasCounterJobsMapped;
        private bool _hasRunningHoursJobsMapped;
        private bool _hasEventsJobsMapped;
        private bool _hasRevolutionsJobsMapped;
        private bool _isWarrantyPresent;
        private bool _isCaptureCounterReadings;
        private bool _isRunningHoursLastCounterReadingVisible;
        private bool _isRevolutionLastCounterReadingVisible;
        private bool _isEventsCounterReadingVisible;
        private bool _isInViewMode;
        private bool _isClassSocietyEnabled;
        private bool _isCopyComponent;

        #endregion PRIVATE VARIABLES

        #region METHODS

        #region ON PROPERTY CHANGE METHODS

        private void OnInitialised()
        {
            // Writes the field directly instead of using the property, so
            // OnIsCaptureCounterReadingsChange is not invoked during construction. The flag is
            // true when any of the three counters is on, and Convert.ToBoolean on a bool returns
            // it unchanged.
            _isCaptureCounterReadings = Convert.ToBoolean(IsRunningHoursCounter) || Convert.ToBoolean(IsRevolutionCounter) || Convert.ToBoolean(IsEventCounter);
            RaisePropertyChanged(() => IsCaptureCounterReadings);

            // Panel visibility is copied from the counter flags only when PgrId is non-blank.
            // Otherwise the three visibility fields keep their default of false.
            if (!string.IsNullOrWhiteSpace(PgrId))
            {
                IsRunningHoursLastCounterReadingVisible = IsRunningHoursCounter;
                IsRevolutionLastCounterReadingVisible = IsRevolutionCounter;
                IsEventsCounterReadingVisible = IsEventCounter;
            }

            // Warranty presence and the job scans run only when PtrId is non-blank. With a blank
            // PtrId every per-counter job flag stays false, so the counters can be cleared freely.
            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                _isWarrantyPresent = WarrantyEndDate != null;
                RaisePropertyChanged(() => IsWarantyPresent);

                if (IsRunningHoursCounter)
                {
                    // Scans work orders until one has an interval whose PjiId matches the
                    // running-hours key. Each work order with intervals overwrites the flag, and
                    // work orders with null Intervals leave it as it was. The loop breaks on the
                    // first true. Example: order A has no match and order B matches, so the flag
                    // goes false, then true, and the loop stops at B.
                    if (Entity != null && Entity.WorkOrder != null && Entity.WorkOrder.Any())
                    {
                        foreach (HDMWorkOrder _workOrder in Entity.WorkOrder)
                        {
                            if (_workOrder.Intervals != null)
                                _hasRunningHoursJobsMapped = _workOrder.Intervals.Any(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours));
                            if (_hasRunningHoursJobsMapped)
                                break;
                        }
                    }
                }

                if (IsRevolutionCounter)
                {
                    if (Entity != null && Entity.WorkOrder != null && Entity.WorkOrder.Any())
                    {
                        foreach (HDMWorkOrder _workOrder in Entity.WorkOrder)
                        {
                            // Unlike the running-hours scan, this one skips intervals with a blank
                            // PjiId before comparing against the revolution key. The events scan
                            // below does the same.
                            if (_workOrder.Intervals != null)
                                _hasRevolutionsJobsMapped = _workOrder.Intervals.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution));
                            if (_hasRevolutionsJobsMapped)
                                break;
                        }
                    }
                }

                if (IsEventCounter)
                {
                    if (Entity != null && Entity.WorkOrder != null && Entity.WorkOrder.Any())
                    {
                        foreach (HDMWorkOrder _workOrder in Entity.WorkOrder)
                        {
                            if (_workOrder.Intervals != null)
                                _hasEventsJobsMapped = _workOrder.Intervals.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events));
                            if (_hasEventsJobsMapped)
                                break;
                        }
                    }
                }
            }

            // Combines the three per-counter results. The field stays at its default false when
            // none matched.
            if (_hasRunningHoursJobsMapped || _hasRevolutionsJobsMapped || _hasEventsJobsMapped)
                _hasCounterJobsMapped = true;

            // Registered here, after the flags these rules read have been set. Each instance
            // registers them once, from its constructor.
            CreateValidations();
        }

        /// <summary>
        /// Called by the IsEventCounter setter before it compares values. Clearing the flag while
        /// event-based jobs are mapped shows an alert and replaces value with the current state,
        /// which cancels the write. Setting it true, or clearing it with no mapped jobs, leaves
        /// value unchanged.
        /// </summary>
        private void OnIsEventCounterChanging(ref bool value)
        {
            if (!Convert.ToBoolean(value) && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Events counter cannot be removed as component has event based job(s).");
                value = IsEventCounter;
            }
        }

        /// <summary>
        /// Runs after the new value is stored. The first branch repeats the changing-hook check and
        /// sets the flag back to true through the setter, which runs the changing and changed hooks
        /// again. Otherwise the events panel shows only when the counter is on and PtrId is
        /// non-blank, and OnEventsSelectionChanged is invoked.
        /// </summary>
        private void OnIsEventCounterChanged()
        {
            if (!Convert.ToBoolean(IsEventCounter) && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Events counter cannot be removed as component has event based job(s).");
                IsEventCounter = true;
            }
            else
            {
                IsEventsCounterReadingVisible = IsEventCounter && !string.IsNullOrWhiteSpace(PtrId);
                if (OnEventsSelectionChanged != null)
                    OnEventsSelectionChanged();
            }
            // Broadcasts the current flag on a token made of a fixed prefix plus this record's ID,
            // so only receivers registered for that token get it. It is sent after either branch.
            Messenger.Default.Send<bool>(IsEventCounter, "HDMIsEventsChangedToken" + ID);
        }

        /// <summary>
        /// Same check as OnIsEventCounterChanging, applied to revolution-based jobs and the
        /// revolution alert.
        /// </summary>
        private void OnIsRevolutionCounterChanging(ref bool value)
        {
            if (!Convert.ToBoolean(value) && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Revolution counter cannot be removed as component has revolution based job(s).");
                value = IsRevolutionCounter;
            }
        }

        /// <summary>
        /// Mirrors OnIsEventCounterChanged for the revolution counter and its panel and callback.
        /// </summary>
        private void OnIsRevolutionCounterChanged()
        {
            if (!Convert.ToBoolean(IsRevolutionCounter) && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Revolution counter cannot be removed as component has revolution based job(s).");
                IsRevolutionCounter = true;
            }
            else
            {
                // Example: turning the counter on for a record with a blank PtrId still keeps the
                // revolution panel hidden.
                IsRevolutionLastCounterReadingVisible = IsRevolutionCounter && !string.IsNullOrWhiteSpace(PtrId);
                if (OnRevolutionSelectionChanged != null)
                    OnRevolutionSelectionChanged();
            }

            // Token prefix differs per counter kind, so listeners for events, revolutions and
            // running hours stay separate.
            Messenger.Default.Send<bool>(IsRevolutionCounter, "HDMIsRevolutionsChangedToken" + ID);
        }

        /// <summary>
        /// Same check as OnIsEventCounterChanging, applied to running-hour-based jobs.
        /// </summary>
        private void OnIsRunningHoursCounterChanging(ref bool value)
        {
            if (!Convert.ToBoolean(value) && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Running hours counter cannot be removed as component has running hour based job(s).");
                value = IsRunningHoursCounter;
            }
        }

        /// <summary>
        /// Mirrors OnIsEventCounterChanged for the running-hours counter and its panel and
        /// callback.
        /// </summary>
        private void OnIsRunningHoursCounterChanged()
        {
            if (!Convert.ToBoolean(IsRunningHoursCounter) && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Running hours counter cannot be removed as component has running hour based job(s).");
                IsRunningHoursCounter = true;
            }
            else
            {
                IsRunningHoursLastCounterReadingVisible = IsRunningHoursCounter && !string.IsNullOrWhiteSpace(PtrId);
                if (OnRunningHoursSelectionChanged != null)
                    OnRunningHoursSelectionChanged();
            }
            Messenger.Default.Send<bool>(IsRunningHoursCounter, "HDMIsRunningHoursChangedToken" + ID);
        }

        /// <summary>
        /// Gets or sets whether the component is under warranty; while it is, the warranty end date
        /// is required.
        /// </summary>
        public bool IsWarantyPresent
        {
            get { return _isWarrantyPresent; }
            set
            {
                // Stores the value without comparing, so every write notifies. The WarrantyEndDate
                // notification alerts anything bound to the date, whose rule in CreateValidations
                // reads this flag.
                _isWarrantyPresent = value;
                RaisePropertyChanged(() => IsWarantyPresent);
                RaisePropertyChanged(() => WarrantyEndDate);
            }
        }

        /// <summary>
        /// Only for a copied component, sets warranty presence from whether an end date exists. It
        /// writes the field directly, so the setter's WarrantyEndDate notification is not raised.
        /// When the record is not a copy, it does nothing.
        /// </summary>
        public void UpdateWarrantyDetailsEnability()
        {
            if (_isCopyComponent)
            {
                _isWarrantyPresent = WarrantyEndDate != null;
                RaisePropertyChanged(() => IsWarantyPresent);
            }
        }

        #endregion ON PROPERTY CHANGE METHODS

        /// <summary>
        /// Forces Deleted to false on the entity passed in, then saves it through the vessel HDM
        /// service with true as the second argument. The dirty state is cleared only when the
        /// response carries a result record. A null response or a null Result leaves the view model
        /// dirty. The response is returned as received, even when null.
        /// </summary>
        protected override async Task<UpdateResponse<HDMComponentDetails>> ExecuteSave(HDMComponentDetails entity, CancellationToken token)
        {
            entity.Deleted = false;
            var result = await VMService.DataService.VesselHDMService.SaveHDMComponent(entity, true, token);

            if (result != null && result.Result != null)
            {
                entity = result.Result;
                ClearIsDirty();
            }

            return result;
        }

        #region ON PROPERTY CHANGED METHODS

        /// <summary>
        /// Clearing the flag also clears the stored end date through Entity and notifies for it, so
        /// the date rule no longer requires a value. The record is marked dirty if it was not
        /// already, and a notification is raised under this method's own name.
        /// </summary>
        private void OnIsWarantyPresentChanged()
        {
            if (!_isWarrantyPresent)
            {
                Entity.WarrantyEndDate = null;
                RaisePropertyChanged(() => WarrantyEndDate);
            }

            if (!IsDirty)
                AddIsDirty();

            RaisePropertyChanged("OnIsWarantyPresentChanged");
        }

        #endregion

        #region VALIDATIONS

        private void CreateValidations()
        {
            // Each rule returns an error message when invalid and an empty string when valid. A
            // name made only of whitespace counts as blank.
            AddPropertyValidation(() => ComponentName, () => string.IsNullOrWhiteSpace(ComponentName) ? "Name cannot be blank." : string.Empty);
            // Example: with IsWarantyPresent true and no date, the message is returned. Clearing
            // the flag, or entering a date, makes the result empty.
            AddPropertyValidation(() => WarrantyEndDate, () => WarrantyEndDate == null && IsWarantyPresent ? "Warranty end date cannot be blank" : string.Empty);
        }

        #endregion

        #endregion

        public bool IsCaptureCounterReadings
        {
            get { return _isCaptureCounterReadings; }
            set
            {
                // The callback runs only when Set returns true, that is when Set reports the value
                // as changed.
                if (Set(() => IsCaptureCounterReadings, ref _isCaptureCounterReadings, value))
                {
                    if (OnIsCaptureCounterReadingsChange != null)
                        OnIsCaptureCounterReadingsChange();
                }
            }
        }

        public bool IsRunningHoursLastCounterReadingVisible
        {
            get { return _isRunningHoursLastCounterReadingVisible; }
            set
            {
                // This setter and the two visibility setters below store and notify on every
                // write, even an unchanged one. They are written from OnInitialised and from the
                // counter changed hooks.
                _isRunningHoursLastCounterReadingVisible = value;
                RaisePropertyChanged(() => IsRunningHoursLastCounterReadingVisible);
            }
        }

        public bool IsRevolutionLastCounterReadingVisible
        {
            get { return _isRevolutionLastCounterReadingVisible; }
            set
            {
                _isRevolutionLastCounterReadingVisible = value;
                RaisePropertyChanged(() => IsRevolutionLastCounterReadingVisible);
            }
        }

        public bool IsEventsCounterReadingVisible
        {
            get { return _isEventsCounterReadingVisible; }
            set
            {
                _isEventsCounterReadingVisible = value;
                RaisePropertyChanged(() => IsEventsCounterReadingVisible);
            }
        }

        /// <summary>
        /// Whether the details are those of a component being copied.
        /// </summary>
        public bool IsCopyComponent
        {
            // UpdateWarrantyDetailsEnability acts only while this is true.
            get { return _isCopyComponent; }
            set { Set(() => IsCopyComponent, ref _isCopyComponent, value); }
        }

        private bool _isInViewModeValue;

        /// <summary>
        /// Whether the details are only viewed.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewModeValue; }
            set { Set(() => IsInViewMode, ref _isInViewModeValue, value); }
        }
    }
}
