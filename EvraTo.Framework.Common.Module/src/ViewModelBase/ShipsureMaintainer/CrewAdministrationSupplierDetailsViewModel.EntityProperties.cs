/*
 * Wraps a CrewAdministrationSupplierDetails entity for data binding. SericeTypeId and
 * IsExcelRecoveryTemplate read through to the entity and write back into it. A write is ignored
 * while no entity is present. Otherwise a differing value is stored and marks the wrapper dirty,
 * and change notification is raised in both cases. Constructors that take a navigation context
 * pass either the given entity or a new one to the base wrapper, then run OnInitialised, which
 * registers the validation rules.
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
	/// Define CrewAdministrationSupplierDetailsViewModel.
	/// </summary>
	public partial class CrewAdministrationSupplierDetailsViewModel : BaseEntityWrapper<CrewAdministrationSupplierDetails> {
		#region " --- Field Declarations --- "

		#endregion " --- Field Declarations --- "

		#region " --- Properties --- "
		
				
			
		public string SericeTypeId {
			get { return Entity != null ? Entity.SericeTypeId : default(string); }
			set {
				if (Entity != null) {
					// Unchanged values skip AddConditionalIsDirty, so re-entering the same id does
					// not mark the record dirty.
					if (!string.Equals(Entity.SericeTypeId, value)) {
						Entity.SericeTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SericeTypeId);
				}
			}
		}
				
			
		public bool IsExcelRecoveryTemplate {
			get { return Entity != null ? Entity.IsExcelRecoveryTemplate : default(bool); }
			set {
				if (Entity != null) {
					// This follows the same compare-then-dirty pattern as SericeTypeId: setting
					// true over true only raises notification.
					if (!bool.Equals(Entity.IsExcelRecoveryTemplate, value)) {
						Entity.IsExcelRecoveryTemplate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsExcelRecoveryTemplate);
				}
			}
		}

        #endregion " --- Properties ---  "


        #region "   Properties of Child List of this Class.  "




        #endregion "   Properties of Child List of this Class.  "

        #region "    Extra Properties not from Model class, but used in this Class.   "


		#endregion "   Extra Properties not from Model class, but used in this Class.   "

		#region "   Constructors  "

		public CrewAdministrationSupplierDetailsViewModel(CrewAdministrationSupplierDetails entity, INavigationContext context):this(entity, context, true) {
		}
		
		public CrewAdministrationSupplierDetailsViewModel(CrewAdministrationSupplierDetails entity, INavigationContext context, bool isStartMarkingDirty):base(entity, context, false, isStartMarkingDirty, true) {
			OnInitialised();
		}


		public CrewAdministrationSupplierDetailsViewModel(INavigationContext context):this(context,  true) {
		}
		
		/// <summary>
		/// A new CrewAdministrationSupplierDetails is created here, and true is passed as the
		/// base's third argument instead of the false used for a supplied entity.
		/// </summary>
		public CrewAdministrationSupplierDetailsViewModel(INavigationContext context, bool isStartMarkingDirty):base(new CrewAdministrationSupplierDetails(), context, true, isStartMarkingDirty, true) {
			OnInitialised();
	    }

		/// <summary>
		/// This constructor skips OnInitialised, so no validation rules are added for instances
		/// built this way.
		/// </summary>
		public CrewAdministrationSupplierDetailsViewModel() {
		}


		#endregion "   Constructors  "

		#region "   On Initialized Events   "

		private void OnInitialised() {


			AddValidationRules();
		}

		#endregion "   On Initialized Events   "
		#region " --- Methods  --- "
		#region " --- public Methods  --- "
		#endregion " --- public Methods  --- "
		#region " --- private Methods  --- "
		#endregion " --- private Methods  --- "
		#endregion " --- Methods  --- "
		#region " --- Validation  --- "
		#endregion " --- Validation --- "
	}
}
