using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer;
using Microsoft.Practices.Unity;
using EvraTo.Framework.Common.Model.ShipSureOperator;
using EvraTo.Framework.Common.Common;


namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
	/// <summary>
	/// Define CreditControlDetailsViewModel.
	/// </summary>
	public class CreditControlDetailsViewModel : BaseEntityWrapper<CreditControlDetails> {
		#region " --- Field Declarations --- "

		private SpecialisedObservableCollection<CreditControlDetailsViewModel> _items;
		private bool _isExpanded;
		private bool _isApproved;
		private bool _isRejected;
		private bool _isCompanyOnHold;
		#endregion " --- Field Declarations --- "

		#region " --- Properties --- "
		
				
			
		/// <summary>
		/// Each mapped property follows one pattern. With no Entity, the getter returns the type's
		/// default and the setter does nothing. Only a changed value is written and marks the model
		/// dirty, but the change notice is raised either way.
		/// </summary>
		public string CompanyId {
			get { return Entity != null ? Entity.CompanyId : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.CompanyId, value)) {
						Entity.CompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyId);
				}
			}
		}
				
			
		public decimal? CopCreditLimit {
			get { return Entity == null ? default(decimal?) : Entity.CopCreditLimit; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.CopCreditLimit, value)) {
						Entity.CopCreditLimit = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CopCreditLimit);
				}
			}
		}
				
			
		public string CopId {
			get { return Entity != null ? Entity.CopId : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.CopId, value)) {
						Entity.CopId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CopId);
				}
			}
		}
				
			
		public bool? CopIsOnHold {
			get { return Entity == null ? default(bool?) : Entity.CopIsOnHold; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.CopIsOnHold, value)) {
						Entity.CopIsOnHold = value;
						AddConditionalIsDirty();
                        // Runs only when the hold flag really changes, and before the change
                        // notice for CopIsOnHold is raised.
                        OnCopIsOnHoldChanged();
					}
					RaisePropertyChanged(() => CopIsOnHold);
				}
			}
		}

				
			
		public int? CopPaymentDays {
			get { return Entity == null ? default(int?) : Entity.CopPaymentDays; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.CopPaymentDays, value)) {
						Entity.CopPaymentDays = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CopPaymentDays);
				}
			}
		}
				
			
		public DateTime? CopStartDate {
			get { return Entity == null ? default(DateTime?) : Entity.CopStartDate; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.CopStartDate, value)) {
						Entity.CopStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CopStartDate);
				}
			}
		}
				
			
		public int? CreditDays {
			get { return Entity == null ? default(int?) : Entity.CreditDays; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.CreditDays, value)) {
						Entity.CreditDays = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CreditDays);
				}
			}
		}
				
			
		public string PatIdHoldReason {
			get { return Entity != null ? Entity.PatIdHoldReason : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.PatIdHoldReason, value)) {
						Entity.PatIdHoldReason = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PatIdHoldReason);
				}
			}
		}
				
			
		public decimal? ExpectedMonthlyBilling {
			get { return Entity == null ? default(decimal?) : Entity.ExpectedMonthlyBilling; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.ExpectedMonthlyBilling, value)) {
						Entity.ExpectedMonthlyBilling = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ExpectedMonthlyBilling);
				}
			}
		}
				
			
		public decimal? ProjectValue {
			get { return Entity == null ? default(decimal?) : Entity.ProjectValue; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.ProjectValue, value)) {
						Entity.ProjectValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProjectValue);
				}
			}
		}
				
			
		public decimal? YearsInBusiness {
			get { return Entity == null ? default(decimal?) : Entity.YearsInBusiness; }
			set {
				if (Entity != null) {
					if (!object.Equals(Entity.YearsInBusiness, value)) {
						Entity.YearsInBusiness = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => YearsInBusiness);
				}
			}
		}
				
			
		public bool IsCreditControl {
			get { return Entity != null ? Entity.IsCreditControl : default(bool); }
			set {
				if (Entity != null) {
					if (!bool.Equals(Entity.IsCreditControl, value)) {
						Entity.IsCreditControl = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCreditControl);
				}
			}
		}

        #endregion " --- Properties ---  "

        #region "    Properties of Child List of this Class.  "


        /// <summary>
        /// Holds at most one child, built in OnInitialised from ApprovedCreditControlDetails. It
        /// stays null when there is none.
        /// </summary>
        public SpecialisedObservableCollection<CreditControlDetailsViewModel> Items {
			get
			{
				return _items;
			}
			set
			{
				Set(() => Items, ref _items, value);
			}
		}


        #endregion "   Properties of Child List of this Class.  "

        #region "    Extra Properties not from Model class, but used in this Class.   "

        public bool IsExpanded {
			get
			{
				return _isExpanded;
			}
			set
			{
				Set(() => IsExpanded, ref _isExpanded, value);
				// Items is announced again so that a view bound to the child list refreshes when
				// the row is expanded or collapsed.
				RaisePropertyChanged(() => Items);
			}
		}

		public bool IsApproved {
			get
			{
				return _isApproved;
			}
			set
			{
				Set(() => IsApproved, ref _isApproved, value);
			}
		}

		public bool IsRejected {
			get
			{
				return _isRejected;
			}
			set
			{
				Set(() => IsRejected, ref _isRejected, value);
			}
		}

		/// <summary>
		/// Uses the same condition under which OnInitialised fills Items.
		/// </summary>
		public bool HasChilds {
			get { return Entity != null && Entity.ApprovedCreditControlDetails != null; }
		}

		#endregion "   Extra Properties not from Model class, but used in this Class.   "

		#region "   Constructors  "

		public CreditControlDetailsViewModel(CreditControlDetails entity, INavigationContext context):this(entity, context, true) {
		}
		
		public CreditControlDetailsViewModel(CreditControlDetails entity, INavigationContext context, bool isStartMarkingDirty):base(entity, context, false, isStartMarkingDirty, true) {
			OnInitialised();
		}


		public CreditControlDetailsViewModel(INavigationContext context):this(context,  true) {
		}
		
		public CreditControlDetailsViewModel(INavigationContext context, bool isStartMarkingDirty):base(new CreditControlDetails(), context, true, isStartMarkingDirty, true) {
			OnInitialised();
	    }

		/// <summary>
		/// Skips the base setup and OnInitialised, so no child item, hold flag or validation rule
		/// is set up.
		/// </summary>
		public CreditControlDetailsViewModel() {
		}


		#endregion "   Constructors  "

		#region "   On Initialized Events   "

		private void OnInitialised() {

			if(Entity != null && Entity.ApprovedCreditControlDetails != null) {
			    IsExpanded = true;
				Items = new SpecialisedObservableCollection<CreditControlDetailsViewModel>();
				// The child uses the overload that marks dirty and runs its own OnInitialised. An
				// approved record that has its own ApprovedCreditControlDetails therefore nests
				// another level.
				Items.Add(new CreditControlDetailsViewModel(Entity.ApprovedCreditControlDetails, NavigationContext));

				foreach(var item in Items) {
					if(item.Entity != null) {
						// The status match is exact and case-sensitive. Any other value leaves
						// both IsApproved and IsRejected false.
						if(item.Entity.Status == "Approved")
							item.IsApproved = true;
						else if(item.Entity.Status == "Rejected")
							item.IsRejected = true;
					}
				}
			}


			// The backing field is set directly so that loading does not go through the
			// IsCompanyOnHold setter, which would write CopIsOnHold back. A null hold flag leaves
			// IsCompanyOnHold false.
			if(CopIsOnHold != null && CopIsOnHold.HasValue) {
				_isCompanyOnHold = CopIsOnHold.Value;
				RaisePropertyChanged(() => IsCompanyOnHold);
			}

			// Must run after the hold flag is seeded, because both rules read IsCompanyOnHold.
			AddValidationRules();
		}

		private void OnCopIsOnHoldChanged() {
			// Only an explicit false clears the hold start date and reason; null leaves them as
			// they are. Each cleared field marks the model dirty through its own setter.
			if(CopIsOnHold != null && CopIsOnHold.HasValue  && !CopIsOnHold.Value) {
				CopStartDate = default(DateTime?);
				PatIdHoldReason = null;
			}
		}

		#endregion "   On Initialized Events   "


		#region " --- Methods  --- "

		#region " --- public Methods  --- "

		#endregion " --- public Methods  --- "

		#region " --- private Methods  --- "

		#endregion " --- private Methods  --- "

		#endregion " --- Methods  --- "

		#region " --- Extra Properties not from Model class, but used in this Class. --- "

		public bool IsCompanyOnHold {
			get
			{
				return _isCompanyOnHold;
			}
			set
			{
				// Set returns true only on a real change, so CopIsOnHold is written, and its
				// clearing logic run, only then. Setting CopIsOnHold directly does not update this
				// flag.
				if (Set(() => IsCompanyOnHold, ref _isCompanyOnHold, value)) {
				   CopIsOnHold = IsCompanyOnHold;	
				}
			}
		}

		/// <summary>
		/// Returns "A" for Approved and "R" for Rejected. Any other status, or no Entity, gives
		/// null.
		/// </summary>
		public string StatusShortCode{
			get{
				if (Entity != null) {
					if (Entity.Status == "Approved") {
						return "A";
					} else if (Entity.Status == "Rejected") {
						return "R";
					}
				}
				return null;	
			}
		}


		#endregion " --- Extra Properties not from Model class, but used in this Class. --- "

		#region " --- Validation  --- "

		/// <summary>
		/// Adds the specific validation rules.
		/// </summary>
		private void AddValidationRules() {

            // Both rules apply only while the company is on hold. An empty string result means the
            // field is valid.
            AddPropertyValidation(() => CopStartDate, ()=>{					
				return (IsCompanyOnHold && !CopStartDate.HasValue) ? "Start date cannot be blank." : string.Empty;
			});

			// Only null counts as blank here, so an empty reason string passes.
			AddPropertyValidation(() => PatIdHoldReason, ()=>{
				return (IsCompanyOnHold && PatIdHoldReason == null) ? "Reason cannot be blank." : string.Empty;
			});
		}
		#endregion " --- Validation --- "
	}
}
