namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.ModelValidation;
    using EvraTo.Framework.Common.ViewModel.ViewModelValidation;
    using EvraTo.Framework.Common.ViewModel.ViewValidation;
    using EvraTo.Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    using System.Linq;
    
    /// <summary>
    /// Wraps a ClearCrewHoursResponse and adds rules for the from and to dates. The rules exist
    /// only when the wrapper is built through a constructor that calls OnInitialised.
    /// </summary>
    public class ClearCrewHoursResponseViewModel : BaseEntityWrapper<ClearCrewHoursResponse> {
        
        public string WrkId {
            get { return this.Entity == null ? default(string) : this.Entity.WrkId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.WrkId, value)) {
                        this.Entity.WrkId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => WrkId);
                }
            }
        }
        
        public Nullable<System.DateTime> StartDate {
            get { return this.Entity == null ? default(Nullable<System.DateTime>) : this.Entity.StartDate; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.StartDate, value)) {
                        this.Entity.StartDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<Nullable<System.DateTime>>(() => StartDate);
                }
            }
        }
        
        public Nullable<System.DateTime> EndDate {
            get { return this.Entity == null ? default(Nullable<System.DateTime>) : this.Entity.EndDate; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.EndDate, value)) {
                        this.Entity.EndDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<Nullable<System.DateTime>>(() => EndDate);
                }
            }
        }
        
        public ClearCrewHoursResponseViewModel(ClearCrewHoursResponse entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        public ClearCrewHoursResponseViewModel(ClearCrewHoursResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
            // Registers the date rules. Without this call StartDate and EndDate are never checked.
            this.OnInitialised();
        }
        
        public ClearCrewHoursResponseViewModel(INavigationContext context) : this(context, true) { 
        }
        
        public ClearCrewHoursResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ClearCrewHoursResponse(), context, true, isStartMarkingDirty, true) {
            this.OnInitialised();
        }
        
        /// <summary>
        /// Skips OnInitialised, so a wrapper built this way has no date rules.
        /// </summary>
        public ClearCrewHoursResponseViewModel() {
        }
        
        private void OnInitialised() {
            this.AddValidation();
        }
        
        private void AddValidation() {
            // The from date must be set and must not be after the to date. A lifted comparison
            // with a null EndDate is false, so an empty to date never triggers the ordering
            // message here.
            this.AddPropertyValidation<System.Nullable<System.DateTime>>(() => StartDate, () => {
            if (this.StartDate == null)
            {
                return "From date cannot be blank.";
            }
            // The test is strict, so equal dates pass. A range of 10 March to 5 March fails.
            if (this.EndDate.HasValue && this.StartDate > this.EndDate)
            {
                return "From date cannot be greater than to date.";
            }
            return string.Empty;
        });
            // Mirrors the StartDate rule so both fields can report the ordering problem. For
            // example, 10 March to 5 March is flagged on each side.
            this.AddPropertyValidation<System.Nullable<System.DateTime>>(() => EndDate, () => {
            if (this.EndDate == null)
            {
                return "To date cannot be blank.";
            }
            // Same-day ranges are valid because the comparison is strict.
            if (this.StartDate != null && this.EndDate < this.StartDate)
            {
                return "To date cannot be less than from date.";
            }
            return string.Empty;
        });
        }
    }
}
