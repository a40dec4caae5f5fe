/*
 * Exposes a CreditControlDetails entity to data binding as a view model. Entity-backed properties
 * read straight from the wrapped Entity, giving the type's default when there is none, and write
 * back into it. A write marks the wrapper dirty only when the value really changes. Approval,
 * rejection, expansion and company-hold state live in the view model's own fields rather than in
 * the entity. A child Items collection of the same view-model type supports nested rows. Each
 * constructor that takes a navigation context hands the base wrapper an entity, either supplied or
 * newly created, and then calls OnInitialised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer;
using Unity;


namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
	/// <summary>
	/// Define CreditControlDetailsViewModel.
	/// </summary>
	public partial class CreditControlDetailsViewModel : BaseEntityWrapper<CreditControlDetails> {

		#region " --- Field Declarations --- "
		#endregion " --- Field Declarations --- "

		#region " --- Properties --- "
		
				
			
		/// <summary>
		/// When Entity is null, the getter returns null and the setter discards the value without
		/// raising any notification.
		/// </summary>
		public string CompanyId {
			get { return Entity != null ? Entity.CompanyId : default(string); }
			set {
				if (Entity != null) {
					// string.Equals compares ordinally, so assigning "a" over "A" counts as a
					// change and marks the wrapper dirty, while assigning "A" over "A" does not.
					if (!string.Equals(Entity.CompanyId, value)) {
						Entity.CompanyId = value;
						AddConditionalIsDirty();
					}
					// Notification fires even when the value is unchanged, so bound controls
					// re-read the property after every assignment.
					RaisePropertyChanged(() => CompanyId);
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
				// Change notification for Items is raised on every IsExpanded assignment, so views
				// bound to the child rows refresh when a row is expanded or collapsed.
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

		#endregion "   Extra Properties not from Model class, but used in this Class.   "

		#region "   Constructors  "

		public CreditControlDetailsViewModel(CreditControlDetails entity, INavigationContext context):this(entity, context, true) {
		}
		
		/// <summary>
		/// For a supplied entity this passes false as the base's third argument, while the
		/// context-only constructor passes true with a new CreditControlDetails; the other
		/// arguments are the same.
		/// </summary>
		public CreditControlDetailsViewModel(CreditControlDetails entity, INavigationContext context, bool isStartMarkingDirty):base(entity, context, false, isStartMarkingDirty, true) {
			OnInitialised();
		}


		public CreditControlDetailsViewModel(INavigationContext context):this(context,  true) {
		}
		
		public CreditControlDetailsViewModel(INavigationContext context, bool isStartMarkingDirty):base(new CreditControlDetails(), context, true, isStartMarkingDirty, true) {
			OnInitialised();
	    }

		/// <summary>
		/// This constructor calls no OnInitialised and supplies no entity or context, so the
		/// entity-backed properties return defaults and ignore writes while Entity is null.
		/// </summary>
		public CreditControlDetailsViewModel() {
		}

		#endregion "   Constructors  "
		#region "   On Initialized Events   "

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
				// CopIsOnHold is updated from the new value only when Set returns true.
				if (Set(() => IsCompanyOnHold, ref _isCompanyOnHold, value)) {
				   CopIsOnHold = IsCompanyOnHold;	
				}
			}
		}

		#endregion " --- Extra Properties not from Model class, but used in this Class. --- "
		#region " --- Validation  --- "
		#endregion " --- Validation --- "
	}
}
