/*
 * Presents one company service search result as twelve bindable string properties over the wrapped
 * entity. The wrapper keeps no values of its own, and every read and write goes straight to
 * Entity, so anything set while Entity is null is lost. The constructors only choose between a
 * supplied and a new entity and pass the dirty-tracking flag to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using System.ComponentModel;
using EvraTo.Framework.Common.Model.ShipsureMaintainer;
using Unity;


namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
	/// <summary>
	/// Define SearchCompanyServicesByCompanyIdResponseViewModel.
	/// </summary>
	public partial class SearchCompanyServicesByCompanyIdResponseViewModel : BaseEntityWrapper<SearchCompanyServicesByCompanyIdResponse> {
		#region " --- Field Declarations --- "

		#endregion " --- Field Declarations --- "

		#region " --- Properties --- "
		
				
			
		/// <summary>
		/// Every property here follows one pattern. With no Entity, the getter returns the type's
		/// default and the setter does nothing. Only a changed value is written and marks the model
		/// dirty, but the change notice is raised either way.
		/// </summary>
		public string CMT_ID {
			get { return Entity != null ? Entity.CMT_ID : default(string); }
			set {
				if (Entity != null) {
					// string.Equals is ordinal and case-sensitive, so changing "ab" to "AB" is a
					// change and marks the model dirty.
					if (!string.Equals(Entity.CMT_ID, value)) {
						Entity.CMT_ID = value;
						AddConditionalIsDirty();
					}
					// The lambda gives the property name to the notice, so renaming the property
					// keeps the notice matched.
					RaisePropertyChanged(() => CMT_ID);
				}
			}
		}
				
			
		/// <summary>
		/// Null and an empty string are not equal here, so clearing a null ServiceName to "" counts
		/// as an edit.
		/// </summary>
		public string ServiceName {
			get { return Entity != null ? Entity.ServiceName : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.ServiceName, value)) {
						Entity.ServiceName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ServiceName);
				}
			}
		}
				
			
		/// <summary>
		/// Trailing spaces count as a difference, so "A " and "A" are distinct values.
		/// </summary>
		public string Category {
			get { return Entity != null ? Entity.Category : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.Category, value)) {
						Entity.Category = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Category);
				}
			}
		}
				
			
		/// <summary>
		/// Status and StatusId are stored independently, so setting one does not change the other.
		/// </summary>
		public string Status {
			// A null Entity and an unset Status both read as null, so a binding cannot tell them
			// apart.
			get { return Entity != null ? Entity.Status : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.Status, value)) {
						Entity.Status = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Status);
				}
			}
		}
				
			
		/// <summary>
		/// The value is stored as given, and no lookup or trimming happens in this setter.
		/// </summary>
		public string AddedBy {
			get { return Entity != null ? Entity.AddedBy : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.AddedBy, value)) {
						Entity.AddedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AddedBy);
				}
			}
		}
				
			
		/// <summary>
		/// Setting it does not touch Status, StatusId or CloseOrCalcellationRemarks, so callers
		/// update those separately.
		/// </summary>
		public string ClosedOrCancelledBy {
			get { return Entity != null ? Entity.ClosedOrCancelledBy : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.ClosedOrCancelledBy, value)) {
						Entity.ClosedOrCancelledBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClosedOrCancelledBy);
				}
			}
		}
				
			
		/// <summary>
		/// A value that differs only in line endings, such as "a\r\nb" against "a\nb", is a change
		/// under the ordinal comparison.
		/// </summary>
		public string Remarks {
			get { return Entity != null ? Entity.Remarks : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.Remarks, value)) {
						Entity.Remarks = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Remarks);
				}
			}
		}        
				
			
		/// <summary>
		/// Any source text is accepted, because nothing limits it to a fixed list here.
		/// </summary>
		public string Source {
			get { return Entity != null ? Entity.Source : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.Source, value)) {
						Entity.Source = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Source);
				}
			}
		}
				
			
		/// <summary>
		/// CMS_ID, CSS_ID and CMT_ID are separate fields, so setting one leaves the other two
		/// unchanged.
		/// </summary>
		public string CMS_ID {
			get { return Entity != null ? Entity.CMS_ID : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.CMS_ID, value)) {
						Entity.CMS_ID = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CMS_ID);
				}
			}
		}
				
			
		public string CSS_ID {
			get { return Entity != null ? Entity.CSS_ID : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.CSS_ID, value)) {
						Entity.CSS_ID = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CSS_ID);
				}
			}
		}
				
			
		/// <summary>
		/// The notice carries this exact property name, so a view must bind to it as written.
		/// </summary>
		public string CloseOrCalcellationRemarks {
			get { return Entity != null ? Entity.CloseOrCalcellationRemarks : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.CloseOrCalcellationRemarks, value)) {
						Entity.CloseOrCalcellationRemarks = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CloseOrCalcellationRemarks);
				}
			}
		}
				
			
		/// <summary>
		/// The id is read and written as text, so a numeric-looking id such as "01" stays distinct
		/// from "1".
		/// </summary>
		public string StatusId {
			get { return Entity != null ? Entity.StatusId : default(string); }
			set {
				if (Entity != null) {
					if (!string.Equals(Entity.StatusId, value)) {
						Entity.StatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}

        #endregion " --- Properties ---  "


        #region "   Properties of Child List of this Class.  "




        #endregion "   Properties of Child List of this Class.  "

        #region "    Extra Properties not from Model class, but used in this Class.   "


		#endregion "   Extra Properties not from Model class, but used in this Class.   "

		#region "   Constructors  "

		/// <summary>
		/// Passes true for isStartMarkingDirty.
		/// </summary>
		public SearchCompanyServicesByCompanyIdResponseViewModel(SearchCompanyServicesByCompanyIdResponse entity, INavigationContext context):this(entity, context, true) {
		}
		
		/// <summary>
		/// Unlike the other maintainer view models, this one runs no OnInitialised and registers no
		/// validation rule, so every field may be left blank.
		/// </summary>
		public SearchCompanyServicesByCompanyIdResponseViewModel(SearchCompanyServicesByCompanyIdResponse entity, INavigationContext context, bool isStartMarkingDirty):base(entity, context, false, isStartMarkingDirty, true) {
		}


		/// <summary>
		/// Passes true for isStartMarkingDirty to the overload that creates a new entity.
		/// </summary>
		public SearchCompanyServicesByCompanyIdResponseViewModel(INavigationContext context):this(context,  true) {
		}
		
		/// <summary>
		/// Wraps a new, empty SearchCompanyServicesByCompanyIdResponse.
		/// </summary>
		public SearchCompanyServicesByCompanyIdResponseViewModel(INavigationContext context, bool isStartMarkingDirty):base(new SearchCompanyServicesByCompanyIdResponse(), context, true, isStartMarkingDirty, true) {
	    }

		/// <summary>
		/// Skips the base setup entirely.
		/// </summary>
		public SearchCompanyServicesByCompanyIdResponseViewModel() {
		}

		#endregion "   Constructors  "
	}
}
