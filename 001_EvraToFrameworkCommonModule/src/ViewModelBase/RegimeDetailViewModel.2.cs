using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a RegimeDetail for editing. Every setter follows one pattern. While Entity is null it
    /// does nothing at all, not even notify. It writes through and calls AddConditionalIsDirty only
    /// when the value really differs. It raises the change notification whenever an entity exists,
    /// even when the value is unchanged.
    /// </summary>
    public class RegimeDetailViewModel : BaseEntityWrapper<RegimeDetail>
    {
        #region Properties

        public string RegimeId
        {
            get { return Entity != null ? Entity.RegimeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegimeId, value))
                    {
                        Entity.RegimeId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised outside the equality check, so assigning the same value still
                    // notifies bindings but does not mark the record dirty.
                    RaisePropertyChanged(() => RegimeId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string RegimeName
        {
            get { return Entity != null ? Entity.RegimeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegimeName, value))
                    {
                        Entity.RegimeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeName);
                }
            }
        }

        public string RegimeDescription
        {
            get { return Entity != null ? Entity.RegimeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegimeDescription, value))
                    {
                        Entity.RegimeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeDescription);
                }
            }
        }

        public DateTime RegimeStartDate
        {
            get { return Entity == null ? default(DateTime) : Entity.RegimeStartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks, so a value that differs only in time of
                    // day counts as a change.
                    if (!Entity.RegimeStartDate.Equals(value))
                    {
                        Entity.RegimeStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeStartDate);
                }
            }
        }

        public DateTime? RegimeEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.RegimeEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.RegimeEndDate.Equals(value))
                    {
                        Entity.RegimeEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeEndDate);
                }
            }
        }

        public bool? IsRegimeExtended
        {
            get { return Entity == null ? default(bool?) : Entity.IsRegimeExtended; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsRegimeExtended.Equals(value))
                    {
                        Entity.IsRegimeExtended = value;
                        AddConditionalIsDirty();
                        // This runs only on a real change, after dirty marking. Clearing the end
                        // date goes through the RegimeEndDate setter, so that second change is
                        // also marked dirty and notified.
                        OnIsRegimeExtendedChanged();
                    }

                    RaisePropertyChanged(() => IsRegimeExtended);
                }
            }
        }

        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        #endregion

        #region Constructor

        public RegimeDetailViewModel(RegimeDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Both the entity and context-only paths end in OnInitialised, so every instance built
        /// with a context gets the validation rules.
        /// </summary>
        public RegimeDetailViewModel(RegimeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context,
            false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public RegimeDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        public RegimeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new RegimeDetail(), context, true,
            isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This does not call OnInitialised, so an instance built this way has no validation rules.
        /// </summary>
        public RegimeDetailViewModel()
            : base()
        { }
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void OnIsRegimeExtendedChanged()
        {
            // A null flag counts as not extended and the end date is kept. Only an explicit true
            // clears it.
            if (IsRegimeExtended.GetValueOrDefault())
                RegimeEndDate = null;
        }

        #endregion

        /// <summary>
        /// This lives on the view model only. It is never copied to Entity, and changing it does
        /// not mark the record dirty.
        /// </summary>
        private DateTime? _regimeStartOnDate;

        public DateTime? RegimeStartOnDate
        {
            get => _regimeStartOnDate;
            set => Set(() => RegimeStartOnDate, ref _regimeStartOnDate, value);
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation<string>(() => RegimeId, () =>
            {
                var error = string.Empty;
                if (string.IsNullOrWhiteSpace(RegimeId))
                {
                    error = "Regime cannot be blank.";
                }
                return error;
            });

            // When RegimeEndDate is null the lifted comparison is false, so any start date passes.
            // For example, start 10 May with end 1 May fails, but start 10 May with no end date
            // passes.
            AddPropertyValidation<DateTime?>(() => RegimeStartOnDate, () =>
            {
                var error = string.Empty;
                if (RegimeStartOnDate == null)
                {
                    error = "Start On Date cannot be blank.";

                }
                else if(RegimeStartOnDate > RegimeEndDate)
                {
                    return "Start On date cannot be greater than end after date.";
                }

                return error;
            });

            AddPropertyValidation<DateTime?>(() => RegimeEndDate, () =>
            {
                var error = string.Empty;
                // A null extension flag does not equal false, so a blank end date is reported only
                // when the flag is explicitly false. The ordering check uses RegimeStartDate from
                // the entity, not RegimeStartOnDate. A null end date never fails it.
                if (RegimeEndDate == null && IsRegimeExtended==false)
                {
                    error = "End after date cannot be blank.";

                }else if(RegimeEndDate < RegimeStartDate)
                {
                    return "End after date cannot be less than start on date.";
                }

                return error;
            });

            // A null comment passes, but an empty or whitespace-only comment fails. For example, "
            // abc " trims to 3 characters and fails, while "abcd" passes.
            AddPropertyValidation(() => Comment, () =>
                Comment != null && Comment.Trim().Length < 4
                    ? string.Format("{0} should be of atleast 4 characters.", "Comments")
                    : string.Empty);
        }
    }
}
