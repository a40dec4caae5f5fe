/*
 * Each row combines values read from and written to a PayrollCrewValidationDetails entity with
 * display and selection state kept only in the view model. The two constructors that take a
 * context attach the entity through the base class and then call OnInitialised. OnInitialised
 * fixes the name text and the details-button flag once from the loaded values. CanApproved is
 * worked out on each read from IsApproved and ErrorCount, and it is refreshed only because those
 * two setters also notify for it. A selection change reaches the owner through IsSelectedChanged
 * when made through the property, and silently when made through UpdateIsSelectedInternally. The
 * owner's ShowErrorDetails delegate is captured by the command when the command is first read, and
 * Cleanup drops both.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one crew validation result. Entity-backed properties follow the same rules as the
    /// other wrapper: null-safe reads, dirty flag only on a real change, and notification on every
    /// set. CrewFullName, SerialNumber, IsShowButtonvisible and IsSelected are UI state held only
    /// in this view model and are never written to the entity.
    /// </summary>
    public class PayrollCrewValidationDetailsViewModel : BaseEntityWrapper<PayrollCrewValidationDetails>
    {
        #region Field

        /// <summary>
        /// Holds the text built by OnInitialised. It is not linked to the entity's name fields, so
        /// it lives only as long as this view model.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Nothing in this class assigns this, so it stays 0 until it is set from outside.
        /// </summary>
        private int _serialNumber;
        /// <summary>
        /// Backing field for IsShowButtonvisible. The field and the property differ in casing, so
        /// bindings must use the property's spelling.
        /// </summary>
        private bool _isShowButtonVisible;
        /// <summary>
        /// Backing field for IsSelected. Besides the property setter, UpdateIsSelectedInternally
        /// writes it directly.
        /// </summary>
        private bool _isSelected; 
        /// <summary>
        /// Raised only when IsSelected really changes through its setter. It is not raised by
        /// UpdateIsSelectedInternally.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        #endregion

        #region Properties  
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                // With no entity the write is dropped and no notification is raised, so the bound
                // control keeps showing its old value.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal. Writing null over null
                    // therefore leaves the dirty flag alone, while writing an empty string over
                    // null counts as a change and marks the record dirty.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VeselName
        {
            get { return Entity != null ? Entity.VeselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VeselName, value))
                    {
                        Entity.VeselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VeselName);
                }
            }
        }

        public string PayId
        {
            get { return Entity != null ? Entity.PayId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        public string PPCID
        {
            get { return Entity != null ? Entity.PPCID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PPCID, value))
                    {
                        Entity.PPCID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PPCID);
                }
            }
        }

        public string CrwId
        {
            get { return Entity != null ? Entity.CrwId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string SetId
        {
            get { return Entity != null ? Entity.SetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string CcdId
        {
            get { return Entity != null ? Entity.CcdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcdId, value))
                    {
                        Entity.CcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcdId);
                }
            }
        }

        public bool IsApproved
        {
            get { return Entity != null ? Entity.IsApproved : false; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for Equals, so writing true over true is no change and
                    // adds no dirty mark.
                    if (!Equals(Entity.IsApproved, value))
                    {
                        Entity.IsApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApproved);
                    // CanApproved has no setter of its own, so this extra notification is what
                    // refreshes it. With ErrorCount 0, setting IsApproved from false to true turns
                    // CanApproved from true to false.
                    RaisePropertyChanged(() => CanApproved);
                }
            }
        }

        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public DateTime SignOnDate
        {
            // With no entity this reads as DateTime.MinValue. FDS and LDS read as null instead, so
            // a missing entity looks different on the non-nullable and the nullable dates.
            get { return Entity == null ? default(DateTime) : Entity.SignOnDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime SignOffDate
        {
            get { return Entity == null ? default(DateTime) : Entity.SignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        public string Nationality
        {
            get { return Entity != null ? Entity.Nationality : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string Department
        {
            get { return Entity != null ? Entity.Department : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        /// <summary>
        /// Null means no date was supplied. It is not replaced with a default date.
        /// </summary>
        public DateTime? FDS
        {
            get { return Entity == null ? default(DateTime?) : Entity.FDS; }
            set
            {
                if (Entity != null)
                {
                    // Equals on two nullable dates treats two nulls as equal and null against a
                    // date as a change. Clearing a set date therefore marks the record dirty, and
                    // clearing an already empty one does not.
                    if (!Equals(Entity.FDS, value))
                    {
                        Entity.FDS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FDS);
                }
            }
        }

        public DateTime? LDS
        {
            get { return Entity == null ? default(DateTime?) : Entity.LDS; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LDS, value))
                    {
                        Entity.LDS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LDS);
                }
            }
        }

        /// <summary>
        /// Null means the value was not supplied, which is different from zero.
        /// </summary>
        public decimal? OnboardDays
        {
            get { return Entity == null ? default(decimal?) : Entity.OnboardDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnboardDays, value))
                    {
                        Entity.OnboardDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardDays);
                }
            }
        }

        public string PvlIds
        {
            get { return Entity != null ? Entity.PvlIds : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PvlIds, value))
                    {
                        Entity.PvlIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PvlIds);
                }
            }
        }

        public string CrewStatus
        {
            get { return Entity != null ? Entity.CrewStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }

        public int ValidationCheckCount
        {
            // This and the error and warning counts read 0 with no entity. All three feed
            // IsShowButtonvisible, but only at construction.
            get { return Entity != null ? Entity.ValidationCheckCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidationCheckCount, value))
                    {
                        Entity.ValidationCheckCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValidationCheckCount);
                }
            }
        }

        public int ErrorCount
        {
            get { return Entity != null ? Entity.ErrorCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ErrorCount, value))
                    {
                        Entity.ErrorCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorCount);
                    // CanApproved depends on ErrorCount as well. With IsApproved false, lowering
                    // ErrorCount from 2 to 0 turns CanApproved from false to true, and this line
                    // lets bindings see it.
                    RaisePropertyChanged(() => CanApproved);
                }
            }
        }

        public int WarningCount
        {
            get { return Entity != null ? Entity.WarningCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarningCount, value))
                    {
                        Entity.WarningCount = value;
                        AddConditionalIsDirty();
                    }
                    // WarningCount does not take part in CanApproved, so only its own notification
                    // is raised here.
                    RaisePropertyChanged(() => WarningCount);
                }
            }
        }

        public string AdditionalInfo
        {
            get { return Entity != null ? Entity.AdditionalInfo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdditionalInfo, value))
                    {
                        Entity.AdditionalInfo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdditionalInfo);
                }
            }
        }

        public string MovementTypeId
        {
            get { return Entity != null ? Entity.MovementTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MovementTypeId, value))
                    {
                        Entity.MovementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementTypeId);
                }
            }
        }

        public string MovementTypeDescription
        {
            get { return Entity != null ? Entity.MovementTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MovementTypeDescription, value))
                    {
                        Entity.MovementTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementTypeDescription);
                }
            }
        }
        /// <summary>
        /// Built once in OnInitialised. Later changes to the first or last name do not refresh it.
        /// </summary>
        public string CrewFullName
        {
            get => _crewFullName;
            set => Set(() => CrewFullName, ref _crewFullName, value);
        }
        public int SerialNumber
        {
            get => _serialNumber;
            set => Set(() => SerialNumber, ref _serialNumber, value);
        }
        public bool IsShowButtonvisible
        {
            get => _isShowButtonVisible;
            // Set notifies only when the value differs. Rows built with the same counts therefore
            // raise nothing when this flag is assigned again.
            set => Set(() => IsShowButtonvisible, ref _isShowButtonVisible, value);
        }

        /// <summary>
        /// Set returns true only when the value differs, so assigning the same value does not raise
        /// IsSelectedChanged.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Set has already stored the new value and raised PropertyChanged by now, so
                    // handlers of IsSelectedChanged read the updated IsSelected.
                    RaiseIsSelectedChanged();
                }
            }
        }
        /// <summary>
        /// This is computed from the entity, and the IsApproved and ErrorCount setters raise a
        /// change notification for it.
        /// </summary>
        public bool CanApproved
        {
            // Warnings are ignored here. IsApproved false with ErrorCount 0 gives true, ErrorCount
            // 3 gives false whatever the warnings, and IsApproved true always gives false.
            get { return !IsApproved && ErrorCount == 0; }
        }

        #region ShowErrorDetailsCommand   
        /// <summary>
        /// Assigned by the owner. If it is still null when the command is first read, the cached
        /// command is built with a null action.
        /// </summary>
        public Action<PayrollCrewValidationDetailsViewModel> ShowErrorDetails;

        /// <summary>
        /// Null until the command is first read and again after Cleanup. The getter rebuilds it
        /// from whatever ShowErrorDetails holds at that moment.
        /// </summary>
        private RelayCommand<PayrollCrewValidationDetailsViewModel> _showErrorDetailsCommand;

        public RelayCommand<PayrollCrewValidationDetailsViewModel> ShowErrorDetailsCommand
        {
            get
            {
                // The delegate is captured when the command is first created, so assigning
                // ShowErrorDetails after that does not affect this command.
                return _showErrorDetailsCommand ?? (_showErrorDetailsCommand = new RelayCommand<PayrollCrewValidationDetailsViewModel>(ShowErrorDetails));
            }
        }

        #endregion
        #endregion

        #region Private Method
        private void RaiseIsSelectedChanged()
        {
            // With no subscribers the null-conditional call does nothing. The row itself is passed
            // as sender, so one handler shared by many rows can tell which row changed.
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
        #region Constructor 
        /// <summary>
        /// Initialise with navigation context
        /// </summary>
        public PayrollCrewValidationDetailsViewModel(PayrollCrewValidationDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialise with navigation context and marking dirty
        /// </summary>
        public PayrollCrewValidationDetailsViewModel(PayrollCrewValidationDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the entity, so the name and the button
            // flag come from the loaded values.
            OnInitialised();
        }

        /// <summary>
        /// Initialise with navigation context
        /// </summary>
        public PayrollCrewValidationDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initialise with navigation context and marking dirty
        /// </summary>
        public PayrollCrewValidationDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayrollCrewValidationDetails(), context, true, isStartMarkingDirty, true)
        {
            // The name and button flag come from whatever values the freshly created entity starts
            // with. With a blank last name and first name the name reads ", ".
            OnInitialised();
        }

        /// <summary>
        /// Initialise of entity
        /// </summary>
        public PayrollCrewValidationDetailsViewModel()
        {
        }
        #endregion
        #region ViewModel Methods
        /// <summary>
        /// Only the two constructors that take a context call this. The parameterless constructor
        /// skips it, so CrewFullName stays null and IsShowButtonvisible stays false there.
        /// </summary>
        private void OnInitialised()
        {
            // A missing name part becomes empty text, so a blank record gives ", " and a record
            // with only a last name gives "Smith, ".
            CrewFullName = CrewLastName + ", " + CrewFirstName;
            // The details button is shown when any of the three counts is above zero. The flag is
            // fixed at construction and is not recomputed when the counts change later.
            IsShowButtonvisible = (ErrorCount > 0 || WarningCount > 0 || ValidationCheckCount > 0) ? true : false;
        }

        /// <summary>
        /// Changes the selection without raising IsSelectedChanged, so the owner can sync many rows
        /// without its handler firing again for each one. Bindings are still notified. The
        /// notification is raised even when the value has not changed.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            // Writing the field directly skips Set's equality check, so IsSelectedChanged is never
            // raised from this path.
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose view model
        /// </summary>
        public override void Cleanup()
        {
            // The command and the action are cleared so that the owner's delegate is released.
            _showErrorDetailsCommand = null;
            // Once this is cleared, a later read of ShowErrorDetailsCommand builds a new command
            // around a null action, unless ShowErrorDetails is assigned again first.
            ShowErrorDetails = null;
        }
        #endregion
    }
}
