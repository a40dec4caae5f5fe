/*
 * Exposes the six fields of a wrapped search-account-code request as bindable properties, reading
 * from and writing to the Entity supplied by the constructors. When an entity is present, each
 * setter stores the new value, calls AddConditionalIsDirty only if the stored value actually
 * differs, and raises a property-change notification on every set. Without an entity, reads return
 * null or false and writes are dropped silently. Constructors given only a context wrap a new
 * request and pass true as the third base argument, while those given an entity pass false.
 */
#region namespace
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
#endregion

#region Class SearchAccountCodeRequestViewModel
/// <summary>
/// Purpose : ViewModel class For Entity Model
/// </summary>
public class SearchAccountCodeRequestViewModel : BaseEntityWrapper<SearchAccountCodeRequest>
{
#region Public Properties

	public string VesselId
      {
          get
          {
              // Returns null instead of throwing when no entity is wrapped, so the property can be
              // read before an entity is attached.
              return this.Entity == null ? null : this.Entity.VesselId;
          }
          set
          {
              // With no entity the value is discarded and no notification is raised, so a later
              // read still returns null.
              if (this.Entity != null)
              {
                  // object.Equals compares strings by value and treats two nulls as equal, so
                  // setting "A" over "A", or null over null, leaves the dirty state untouched.
                  if (!object.Equals(this.Entity.VesselId, value))
                  {
                      this.Entity.VesselId = value;
                      this.AddConditionalIsDirty();
                  }
                  // Fires even when the value was unchanged, so a bound view re-reads the property
                  // on every set. The lambda supplies the property name, which keeps the
                  // notification in step with renames.
                  this.RaisePropertyChanged(() => this.VesselId);
              }
          }
      }

	public string AccountCode
      {
          get
          {
              return this.Entity == null ? null : this.Entity.AccountCode;
          }
          set
          {
              if (this.Entity != null)
              {
                  // As with VesselId, an equal string skips the dirty marking but still notifies
                  // below.
                  if (!object.Equals(this.Entity.AccountCode, value))
                  {
                      this.Entity.AccountCode = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.AccountCode);
              }
          }
      }

	public string AccountName
      {
          get
          {
              return this.Entity == null ? null : this.Entity.AccountName;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!object.Equals(this.Entity.AccountName, value))
                  {
                      this.Entity.AccountName = value;
                      // Runs only when the stored name differs from the incoming one.
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.AccountName);
              }
          }
      }

	public bool IsQuickSearch
      {
          get
          {
              // default(bool) is false, so a missing entity reads the same as a request whose flag
              // is false.
              return this.Entity == null ? default(bool) : this.Entity.IsQuickSearch;
          }
          set
          {
              if (this.Entity != null)
              {
                  // Boolean Equals compares values, so assigning the value the flag already holds
                  // raises a notification but marks nothing dirty.
                  if (!this.Entity.IsQuickSearch.Equals(value))
                  {
                      this.Entity.IsQuickSearch = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.IsQuickSearch);
              }
          }
      }

	public string AccountingCompanyId
      {
          get
          {
              return this.Entity == null ? null : this.Entity.AccountingCompanyId;
          }
          set
          {
              if (this.Entity != null)
              {
                  // Same null-safe value comparison as the other string properties. An empty
                  // string and null count as different, so swapping one for the other marks dirty.
                  if (!object.Equals(this.Entity.AccountingCompanyId, value))
                  {
                      this.Entity.AccountingCompanyId = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.AccountingCompanyId);
              }
          }
      }

	public bool IsVesselInPurchasingManagement
      {
          get
          {
              return this.Entity == null ? default(bool) : this.Entity.IsVesselInPurchasingManagement;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!this.Entity.IsVesselInPurchasingManagement.Equals(value))
                  {
                      this.Entity.IsVesselInPurchasingManagement = value;
                      // Reached only on a real change of the flag. The notification below fires
                      // either way.
                      this.AddConditionalIsDirty();
                  }
                  // Notifies only when an entity exists, matching the guard above.
                  this.RaisePropertyChanged(() => this.IsVesselInPurchasingManagement);
              }
          }
      }

#endregion Public Properties

#region Constructors
        /// <summary>
        /// Constructor for ViewModel that starts marking dirty
        /// </summary>
        /// <param name="context"></param>
        public SearchAccountCodeRequestViewModel(SearchAccountCodeRequest entity, INavigationContext context)
			: this(entity, context, true)
        {
        }


		/// <summary>
        /// Constructor for ViewModel
		/// </summary>
		/// <param name="entity">The Entity</param>
		/// <param name="isStartMarkingDirty">start marking the entire viewmodel(with children) dirty or not</param>
        /// <param name="context"></param>
		public SearchAccountCodeRequestViewModel(SearchAccountCodeRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{

		}

		/// <summary>
        /// Constructor for ViewModel that starts marking dirty
        /// </summary>
        /// <param name="context"></param>
        public SearchAccountCodeRequestViewModel(INavigationContext context)
			: this(context, true)
        {
        }


		/// <summary>
        /// Constructor for ViewModel
		/// </summary>
		/// <param name="isStartMarkingDirty">start marking the entire viewmodel(with children) dirty or not</param>
		/// <param name="context"></param>
		public SearchAccountCodeRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new SearchAccountCodeRequest(), context, true, isStartMarkingDirty,true)
		{

		}

	  /// <summary>
	  /// Default Constructor
	  /// </summary>
	  public SearchAccountCodeRequestViewModel()
	  {
	  }
#endregion
}
#endregion

}
