/*
 * Wraps an MPDPlanningCellSearchResponse and exposes its fields as bindable properties. Each
 * setter writes through to Entity, calls AddConditionalIsDirty only on a real change, and always
 * notifies while an entity is present. It also holds view state that is not stored on the entity:
 * a selection flag, the flag item currently chosen, and a vessel summary list loaded on demand. At
 * construction every instance registers for SelectionMessage on the default Messenger. When
 * another instance is announced as selected, this one clears its chosen item type.
 * VesselDetailsCommand loads summaries for the entity's unplanned vessel ids from the crewing data
 * service inside busy markers. Cleanup unregisters from the messenger and drops commands, the list
 * and event handlers before the base cleanup runs.
 */
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.Messaging;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MPDPlanningCellSearchResponseViewModel : BaseEntityWrapper<MPDPlanningCellSearchResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public MPDPlanningCellSearchResponseViewModel(MPDPlanningCellSearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public MPDPlanningCellSearchResponseViewModel(MPDPlanningCellSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers with the messenger. The wrapper stays registered until Cleanup unregisters
            // it, so each constructed instance must eventually be cleaned up.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public MPDPlanningCellSearchResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Fields
        /// <summary>
        /// Backs IsSelected. UpdateIsSelectedInternally writes it directly rather than through the
        /// property.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Null means no flag item is chosen. UpdateCurrentSelectedItemType toggles it, and
        /// ResetCurrentSelectedItemType or a selection message from another cell clears it.
        /// </summary>
        private MasterPlannerPlanningCellFlags? _currentSelectedItemType;
        /// <summary>
        /// Stays null until VesselDetailsCommand loads it. It is set back to null at the start of
        /// every load and again by Cleanup.
        /// </summary>
        private List<OptResultVesselSummary> _vesselDetailsList;
        /// <summary>
        /// Created on first read of UpdateCurrentSelectedItemTypeCommand. Cleanup nulls it, so a
        /// later read would build a new command.
        /// </summary>
        private RelayCommand<MasterPlannerPlanningCellFlags> _updatedCurrentSelectedItemTypeCommand;
        private RelayCommand _vesselDetailsCommand;
        #endregion

        #region Properties

        public string PlanningCellId
        {
            get => Entity?.PlanningCellId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }

        public string PlanningCellName
        {
            get => Entity?.PlanningCellName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCellName, value))
                    {
                        Entity.PlanningCellName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCellName);
                }
            }
        }

        public string ManagerName
        {
            get => Entity?.ManagerName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagerName, value))
                    {
                        Entity.ManagerName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagerName);
                }
            }
        }

        public string SiteName
        {
            get => Entity?.SiteName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteName, value))
                    {
                        Entity.SiteName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SiteName);
                }
            }
        }

        public int UnplannedVesselCount
        {
            // Count properties read 0 when no entity is wrapped, so a missing entity and a zero
            // count look the same to the view.
            get => Entity?.UnplannedVesselCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnplannedVesselCount, value))
                    {
                        Entity.UnplannedVesselCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnplannedVesselCount);
                }
            }
        }

        public int UnplannedBerthCount
        {
            get => Entity?.UnplannedBerthCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnplannedBerthCount, value))
                    {
                        Entity.UnplannedBerthCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnplannedBerthCount);
                }
            }
        }

        public int CriticalBerthCount
        {
            get => Entity?.CriticalBerthCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CriticalBerthCount, value))
                    {
                        Entity.CriticalBerthCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CriticalBerthCount);
                }
            }
        }

        public int SlotCount
        {
            get => Entity?.SlotCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SlotCount, value))
                    {
                        Entity.SlotCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlotCount);
                }
            }
        }

        public double ManningFactor
        {
            // object.Equals on boxed doubles compares exact values. Writing 1.0 over 1.0 marks
            // nothing dirty, and under Double.Equals NaN over NaN also counts as unchanged.
            get => Entity?.ManningFactor ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManningFactor, value))
                    {
                        Entity.ManningFactor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManningFactor);
                }
            }
        }

        /// <summary>
        /// String comparison is by content, so assigning an equal string from another instance does
        /// not mark the wrapper dirty.
        /// </summary>
        public string PreviousResultRequestId
        {
            get => Entity?.PreviousResultRequestId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultRequestId, value))
                    {
                        Entity.PreviousResultRequestId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultRequestId);
                }
            }
        }

        /// <summary>
        /// Getter returns null both when no entity is wrapped and when the entity has no value.
        /// Writing null over null counts as unchanged because object.Equals(null, null) is true.
        /// </summary>
        public int? PreviousResultType
        {
            get => Entity?.PreviousResultType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultType, value))
                    {
                        Entity.PreviousResultType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultType);
                }
            }
        }

        public int PreviousResultVesselCount
        {
            get => Entity?.PreviousResultVesselCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultVesselCount, value))
                    {
                        Entity.PreviousResultVesselCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultVesselCount);
                }
            }
        }

        public int PreviousResultBerthCount
        {
            get => Entity?.PreviousResultBerthCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultBerthCount, value))
                    {
                        Entity.PreviousResultBerthCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultBerthCount);
                }
            }
        }

        public int PreviousResultRelieverCount
        {
            get => Entity?.PreviousResultRelieverCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultRelieverCount, value))
                    {
                        Entity.PreviousResultRelieverCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultRelieverCount);
                }
            }
        }

        public int PreviousResultRecruitmentCount
        {
            get => Entity?.PreviousResultRecruitmentCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultRecruitmentCount, value))
                    {
                        Entity.PreviousResultRecruitmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultRecruitmentCount);
                }
            }
        }

        public int PreviousResultPublishedCount
        {
            get => Entity?.PreviousResultPublishedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultPublishedCount, value))
                    {
                        Entity.PreviousResultPublishedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultPublishedCount);
                }
            }
        }

        public int PreviousResultDiscardCount
        {
            get => Entity?.PreviousResultDiscardCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultDiscardCount, value))
                    {
                        Entity.PreviousResultDiscardCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultDiscardCount);
                }
            }
        }

        public int PreviousResultRejectedCount
        {
            get => Entity?.PreviousResultRejectedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultRejectedCount, value))
                    {
                        Entity.PreviousResultRejectedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultRejectedCount);
                }
            }
        }

        public int PreviousResultAcceptedCount
        {
            get => Entity?.PreviousResultAcceptedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultAcceptedCount, value))
                    {
                        Entity.PreviousResultAcceptedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultAcceptedCount);
                }
            }
        }

        public int PreviousResultSlotCount
        {
            get => Entity?.PreviousResultSlotCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultSlotCount, value))
                    {
                        Entity.PreviousResultSlotCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultSlotCount);
                }
            }
        }

        public int PreviousResultSystemRejectedCount
        {
            get => Entity?.PreviousResultSystemRejectedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousResultSystemRejectedCount, value))
                    {
                        Entity.PreviousResultSystemRejectedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousResultSystemRejectedCount);
                }
            }
        }

        // Pass 'false' to isStartMarkingDirty to prevent IsDirty from being set to true when properties get changed.
        public MPDPlanningCellSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
         : base(new MPDPlanningCellSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            // This path also registers with the messenger. The parameterless-entity constructor
            // reaches it through the chain with isStartMarkingDirty true.
            OnInitialised();
        }
        #endregion

        private void OnInitialised()
        {
            Messenger.Default.Register<SelectionMessage<MPDPlanningCellSearchResponseViewModel>>(this, OnSelectionChanged);
        }

        #region Events
        public event EventHandler IsSelectedChanged;
        #endregion

        #region RelayCommand
        /// <summary>
        /// The null-coalescing assignment returns the same command on every read after the first,
        /// so bindings share one instance.
        /// </summary>
        public RelayCommand<MasterPlannerPlanningCellFlags> UpdateCurrentSelectedItemTypeCommand => _updatedCurrentSelectedItemTypeCommand = _updatedCurrentSelectedItemTypeCommand ?? new RelayCommand<MasterPlannerPlanningCellFlags>(UpdateCurrentSelectedItemType);
        /// <summary>
        /// Same lazy pattern. The command's action only starts the load and does not wait for it.
        /// </summary>
        public RelayCommand VesselDetailsCommand => _vesselDetailsCommand = _vesselDetailsCommand ?? new RelayCommand(SetVesselSummaryDetails);
        #endregion

        #region Public Methods
        /// <summary>
        /// Ignores a null message, a message with no selected item, and a message naming this
        /// instance. Example: cell A holds item type X and cell B is selected. B's message resets A
        /// to null, while B keeps its own choice.
        /// </summary>
        private void OnSelectionChanged(SelectionMessage<MPDPlanningCellSearchResponseViewModel> message)
        {
            if ((message != null) && (message.SelectedItem != null) && !(object.Equals(message.SelectedItem, this)))
            {
                ResetCurrentSelectedItemType();
            }
        }

        /// <summary>
        /// Clears the chosen item type directly and always notifies, even when it was already null.
        /// </summary>
        public void ResetCurrentSelectedItemType()
        {
            _currentSelectedItemType = null;
            RaisePropertyChanged(() => CurrentSelectedItemType);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Notifies IsSelectedChanged subscribers with empty arguments. Nothing happens when none
        /// are attached.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        private void UpdateCurrentSelectedItemType(MasterPlannerPlanningCellFlags currentSelectedItem)
        {
            // Acts as a toggle through the property setter. If X is current and X is passed, the
            // result is null. If the current value is null or Y and X is passed, the result is X.
            CurrentSelectedItemType = CurrentSelectedItemType == currentSelectedItem
                                              ? default(MasterPlannerPlanningCellFlags?)
                                              : currentSelectedItem;
        }

        /// <summary>
        /// Sets the selection state from code without going through the IsSelected setter, raising
        /// only the property-changed notification for IsSelected.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        private void SetVesselSummaryDetails()
        {
            // When the entity carries no unplanned vessel ids, no request is made and the existing
            // list is left as it is.
            if (Entity.UnplannedVesselIds != null)
            {
                // RelayCommand takes a synchronous action, so the load is started and not awaited.
                // The async method handles its own busy marking.
                var ignoredTask = SetVesselSummaryDetailsList(Entity.UnplannedVesselIds);
            }
        }

        private async Task SetVesselSummaryDetailsList(List<string> vesselIds)
        {
            // Cleared first so the view shows no stale vessels while the request runs, and stays
            // empty if it is cancelled.
            VesselDetailsList = null;
            // Paired with RemoveIsBusy in the finally block, so the busy marker is released after
            // success, cancellation or any other exception.
            AddIsBusy();
            try
            {
                // The token comes from GetCurrentCancellationToken. On cancellation the exception
                // is swallowed below and VesselDetailsList remains null.
                VesselDetailsList = await VMService.DataService.CrewingDataserviceAPI.GetMPDVesselSummaryByVesselIds(vesselIds, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Unregistering first stops further selection messages from reaching an instance that
            // is being torn down.
            Messenger.Default.Unregister<SelectionMessage<MPDPlanningCellSearchResponseViewModel>>(this, OnSelectionChanged);
            _updatedCurrentSelectedItemTypeCommand = null;
            _vesselDetailsCommand = null;
            if (VesselDetailsList != null)
            {
                // Clear empties the list instance itself, so any other holder of the same
                // reference also sees it empty.
                VesselDetailsList.Clear();
                VesselDetailsList = null;
            }
            if (IsSelectedChanged != null)
            {
                // Removes each attached handler one by one. The event is then set to null, since
                // inside the class it can be assigned like a field.
                foreach (EventHandler invokation in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= invokation;
                }
                IsSelectedChanged = null;
            }
            // Base cleanup runs last, after this class has released its own registrations and
            // references.
            base.Cleanup();
        }

        public MasterPlannerPlanningCellFlags? CurrentSelectedItemType
        {
            get { return _currentSelectedItemType; }
            set
            {
                // Assigns and notifies without comparing to the old value, so equal writes still
                // raise the change.
                _currentSelectedItemType = value;
                RaisePropertyChanged(() => CurrentSelectedItemType);
            }
        }

        public List<OptResultVesselSummary> VesselDetailsList
        {
            get { return _vesselDetailsList; }
            set
            {
                // Always notifies, including when set to null at the start of a load or during
                // Cleanup.
                _vesselDetailsList = value;
                RaisePropertyChanged(() => VesselDetailsList);
            }
        }
    }
}
