/*
 * Wraps one engine log book remark record for data binding. Each string or date property reads
 * from and writes through to the wrapped entity, marks the wrapper dirty and raises change
 * notification, but only when an entity is present. Owners plug in behaviour through delegates: a
 * dirty callback given to the entity-taking constructor runs on each dirty-state change the base
 * reports, OnPropertyChanged runs only when Remarks really changes, and
 * NavigateToNotedConditionAction both enables and performs the noted-condition command. Both
 * constructors register the single Remarks validation rule, and Cleanup drops the dirty callback,
 * the navigation delegate and the cached command before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EngineLogBookRemarkViewModel : BaseEntityWrapper<EngineLogBookRemark>
    {
        /// <summary>
        /// Set only by the entity-taking constructor and cleared by Cleanup; OnIsDirtyChanged
        /// invokes it before the base handling, and skips it while it is null.
        /// </summary>
        private Action _onDirtyChanged;
        /// <summary>
        /// Public delegate despite its name: it is called from OnRemarksChanged only, so it fires
        /// when Remarks takes a different value and never for any other property.
        /// </summary>
        public Action OnPropertyChanged;
        /// <summary>
        /// While this is null NotedConditionCommand cannot execute; once assigned, executing the
        /// command calls it.
        /// </summary>
        public Action NavigateToNotedConditionAction;

        /// <summary>
        /// The three flags below live on the wrapper and not on the entity, so changing them never
        /// calls AddConditionalIsDirty.
        /// </summary>
        private bool _isReadOnlyRemarks = false;

        private CompletionStatus _status;

        private bool _isAddedNotedCondition = false;

        /// <summary>
        /// Every entity-backed property follows this pattern: with no entity the getter yields null
        /// and the setter does nothing; with an entity an unequal value is written and marks the
        /// wrapper dirty, while the notification is raised even for an equal value.
        /// </summary>
        public string LogBookRemarkId
        {
            get { return Entity?.LogBookRemarkId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning the same text again leaves the dirty state untouched.
                    if (!object.Equals(Entity.LogBookRemarkId, value))
                    {
                        Entity.LogBookRemarkId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised outside the equality check, so bindings refresh even after an
                    // assignment that changed nothing.
                    RaisePropertyChanged(() => LogBookRemarkId);
                }
            }
        }

        public string LogBookId
        {
            get { return Entity?.LogBookId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogBookId, value))
                    {
                        Entity.LogBookId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogBookId);
                }
            }
        }

        public string TimeSlotDisplayText
        {
            get { return Entity?.TimeSlotDisplayText; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TimeSlotDisplayText, value))
                    {
                        Entity.TimeSlotDisplayText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TimeSlotDisplayText);
                }
            }
        }

        public string ChiefEngineerRemarks
        {
            get { return Entity?.ChiefEngineerRemarks; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChiefEngineerRemarks, value))
                    {
                        Entity.ChiefEngineerRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChiefEngineerRemarks);
                }
            }
        }

        public string TestingRemarks
        {
            get { return Entity?.TestingRemarks; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TestingRemarks, value))
                    {
                        Entity.TestingRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TestingRemarks);
                }
            }
        }

        public string Remarks
        {
            get { return Entity?.Remarks; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new text and the dirty mark is applied,
                        // so the owner's delegate sees the updated Remarks.
                        OnRemarksChanged();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public string LogBookCreatedBy
        {
            get { return Entity?.LogBookCreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogBookCreatedBy, value))
                    {
                        Entity.LogBookCreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogBookCreatedBy);
                }
            }
        }

        public string TimeSlotId
        {
            get { return Entity?.TimeSlotId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TimeSlotId, value))
                    {
                        Entity.TimeSlotId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TimeSlotId);
                }
            }
        }

        /// <summary>
        /// Compared as nullable values: going from null to a date counts as a change, while two
        /// equal DateTime values do not.
        /// </summary>
        public DateTime? LogDate
        {
            get { return Entity?.LogDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDate);
                }
            }
        }

        public string ChiefEngineerSurname
        {
            get { return Entity?.ChiefEngineerSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChiefEngineerSurname, value))
                    {
                        Entity.ChiefEngineerSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChiefEngineerSurname);
                }
            }
        }

        public string ChiefEngineerMiddlename
        {
            get { return Entity?.ChiefEngineerMiddlename; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChiefEngineerMiddlename, value))
                    {
                        Entity.ChiefEngineerMiddlename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChiefEngineerMiddlename);
                }
            }
        }

        public string ChiefEngineerForename
        {
            get { return Entity?.ChiefEngineerForename; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChiefEngineerForename, value))
                    {
                        Entity.ChiefEngineerForename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChiefEngineerForename);
                }
            }
        }

        public string LogBookCreatedById
        {
            get { return Entity?.LogBookCreatedById; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogBookCreatedById, value))
                    {
                        Entity.LogBookCreatedById = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogBookCreatedById);
                }
            }
        }

        public string EngineRoomCondition
        {
            get { return Entity?.EngineRoomCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineRoomCondition, value))
                    {
                        Entity.EngineRoomCondition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EngineRoomCondition);
                }
            }
        }

        public string ShipCondition
        {
            get { return Entity?.ShipCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipCondition, value))
                    {
                        Entity.ShipCondition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShipCondition);
                }
            }
        }

        public string ChiefEnggDisplayName
        {
            get { return Entity?.ChiefEnggDisplayName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChiefEnggDisplayName, value))
                    {
                        Entity.ChiefEnggDisplayName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChiefEnggDisplayName);
                }
            }
        }

        /// <summary>
        /// Wraps a newly constructed remark entity; no callbacks are stored here, so only the base
        /// reacts to dirty changes and OnPropertyChanged stays null until a caller assigns it.
        /// </summary>
        public EngineLogBookRemarkViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EngineLogBookRemark(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The null check lets Remarks change safely on instances whose owner never supplied the
        /// delegate, such as those built with the first constructor.
        /// </summary>
        private void OnRemarksChanged()
        {
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged();
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _notedConditionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NotedConditionCommand
        {
            get
            {
                // Built on first access and cached; once Cleanup clears the field, the next access
                // builds a new command with the same execute and can-execute methods.
                return _notedConditionCommand ?? (_notedConditionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToNotedCondition, CanNavigateToNotedCondition));
            }
        }


        /// <summary>
        /// Validation is registered before the callbacks are stored, so any dirty change raised
        /// during base construction or validation setup does not reach the owner's delegates.
        /// </summary>
        public EngineLogBookRemarkViewModel(EngineLogBookRemark entity, INavigationContext context, Action onDirtyChanged, Action onPropertyChanged) : base(entity, context, false, true)
        {
            OnInitialised();

            _onDirtyChanged = onDirtyChanged;
            OnPropertyChanged = onPropertyChanged;
        }

        protected override void OnIsDirtyChanged()
        {
            if (_onDirtyChanged != null)
            {
                _onDirtyChanged();
            }

            base.OnIsDirtyChanged();
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // Remarks is only required once the remark belongs to a log book: with a null or blank
            // LogBookId the rule returns null (valid). With LogBookId set and Remarks that the
            // shared HTML check reports blank, the message is "Remarks cannot be blank".
            AddPropertyValidation(() => Remarks, () =>
            {
                if (!string.IsNullOrWhiteSpace(LogBookId))
                {
                    if (SharedFunctions.CheckHTMLTextBlank(Remarks))
                        return string.Format("{0} cannot be blank", "Remarks");
                }
                return null;
            });
        }


        /// <summary>
        /// The noted condition can be opened only when the owner handles it.
        /// </summary>
        private bool CanNavigateToNotedCondition()
        {
            return NavigateToNotedConditionAction != null;
        }

        private void NavigateToNotedCondition()
        {
            // Checked again because the delegate can be cleared, for example by Cleanup, after the
            // command was bound.
            if (NavigateToNotedConditionAction != null)
            {
                NavigateToNotedConditionAction();
            }
        }

        /// <summary>
        /// Clears the owner-supplied dirty and navigation delegates and the cached command before
        /// handing over to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _onDirtyChanged = null;
            NavigateToNotedConditionAction = null;
            _notedConditionCommand = null;
            
            base.Cleanup();
        }

        public bool IsReadOnlyRemarks
        {
            get { return _isReadOnlyRemarks; }
            set { Set(() => IsReadOnlyRemarks, ref _isReadOnlyRemarks, value); }
        }

        /// <summary>
        /// Set raises change notification only when the new status differs from the stored one.
        /// </summary>
        public CompletionStatus Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        /// <summary>
        /// UI state for the wrapper alone; like the other two flags it is not copied to the entity.
        /// </summary>
        public bool IsAddedNotedCondition
        {
            get { return _isAddedNotedCondition; }
            set { Set(() => IsAddedNotedCondition, ref _isAddedNotedCondition, value); }
        }
    }
}
