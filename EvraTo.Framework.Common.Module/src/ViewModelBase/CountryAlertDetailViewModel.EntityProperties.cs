/*
 * Exposes the fields of a CountryAlertDetail entity as bindable properties that read from and
 * write straight through to the entity held by the base wrapper. Every setter follows one
 * sequence: the Changing hook may adjust the incoming value, the value is compared with the
 * entity's current one, and only on a real difference is it written, AddConditionalIsDirty called
 * and the Changed hook run. The property-changed notification is then raised whether or not
 * anything changed. While no entity is wrapped, getters return the type's default and setters do
 * nothing, not even notify.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Maintainer;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model for the <see cref="CountryAlertDetail"/> entity type.
	/// </summary>
	public partial class CountryAlertDetailViewModel
		: Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Maintainer.CountryAlertDetail>
	{
		#region Properties

		#region PatId
		/// <summary>
		/// Gets or sets the PatId property value.
		/// </summary>
		public string PatId
		{
			// With no entity this yields null, so a binding shows an empty value instead of
			// failing on a null dereference.
			get { return (base.Entity != null) ? base.Entity.PatId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // The hook gets the value by reference and can replace it before the
				    // comparison; for example, a hook that trims "A1 " to "A1" turns a write of
				    // "A1 " into a no-op when the entity already holds "A1".
				    OnPatIdChanging(ref value);
				    // object.Equals treats two nulls as equal and compares strings by content, so
				    // assigning null over null, or the same text again, skips the write, the dirty
				    // mark and the Changed hook.
				    if (!object.Equals(base.Entity.PatId, value))
				    {
                        base.Entity.PatId = value;
						// Reached only on an actual change, so reassigning an unchanged value
						// never calls AddConditionalIsDirty.
						AddConditionalIsDirty();

						OnPatIdChanged();
				    }
                    // Raised outside the inequality check, so bindings are told to re-read even
                    // when nothing was stored, which lets the view show a value the hook rewrote.
                    base.RaisePropertyChanged<string>(() => PatId);
                }
			}
		}
		#endregion

		#region CountryId
		/// <summary>
		/// Gets or sets the CountryId property value.
		/// </summary>
		public string CountryId
		{
			get { return (base.Entity != null) ? base.Entity.CountryId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // The hook runs before the comparison, so a value it alters is what gets
				    // compared and stored.
				    OnCountryIdChanging(ref value);
				    if (!object.Equals(base.Entity.CountryId, value))
				    {
                        base.Entity.CountryId = value;
						AddConditionalIsDirty();

						OnCountryIdChanged();
				    }
                    base.RaisePropertyChanged<string>(() => CountryId);
                }
			}
		}
		#endregion

		#region PrtId
		/// <summary>
		/// Gets or sets the PrtId property value.
		/// </summary>
		public string PrtId
		{
			get { return (base.Entity != null) ? base.Entity.PrtId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    OnPrtIdChanging(ref value);
				    // Same compare-then-write rule: a repeated identical value leaves the entity
				    // untouched.
				    if (!object.Equals(base.Entity.PrtId, value))
				    {
                        base.Entity.PrtId = value;
						AddConditionalIsDirty();

						OnPrtIdChanged();
				    }
                    base.RaisePropertyChanged<string>(() => PrtId);
                }
			}
		}
		#endregion

		#region Title
		/// <summary>
		/// Gets or sets the Title property value.
		/// </summary>
		public string Title
		{
			get { return (base.Entity != null) ? base.Entity.Title : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    OnTitleChanging(ref value);
				    // Title is only stored here; whether it may be blank is decided by the
				    // validation rules, not by this setter.
				    if (!object.Equals(base.Entity.Title, value))
				    {
                        base.Entity.Title = value;
						AddConditionalIsDirty();

						OnTitleChanged();
				    }
                    base.RaisePropertyChanged<string>(() => Title);
                }
			}
		}
		#endregion

		#region Description
		/// <summary>
		/// Gets or sets the Description property value.
		/// </summary>
		public string Description
		{
			get { return (base.Entity != null) ? base.Entity.Description : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    OnDescriptionChanging(ref value);
				    if (!object.Equals(base.Entity.Description, value))
				    {
                        // The raw text is stored as given; any blank check on Description happens
                        // in validation, after the write.
                        base.Entity.Description = value;
						AddConditionalIsDirty();

						OnDescriptionChanged();
				    }
                    base.RaisePropertyChanged<string>(() => Description);
                }
			}
		}
		#endregion

		#region IsActive
		/// <summary>
		/// Gets or sets the IsActive property value.
		/// </summary>
		public bool IsActive
		{
			// With no entity this reads as false, which cannot be told apart from an inactive
			// record.
			get { return (base.Entity != null) ? base.Entity.IsActive : default(bool); }
			set
			{
                if (base.Entity != null)
                {
				    OnIsActiveChanging(ref value);
				    // Both bools are boxed and compared by value, so setting true over true
				    // changes nothing and marks nothing dirty.
				    if (!object.Equals(base.Entity.IsActive, value))
				    {
                        base.Entity.IsActive = value;
						AddConditionalIsDirty();

						OnIsActiveChanged();
				    }
                    base.RaisePropertyChanged<bool>(() => IsActive);
                }
			}
		}
		#endregion

		#region IsDeleted
		/// <summary>
		/// Gets or sets the IsDeleted property value.
		/// </summary>
		public bool IsDeleted
		{
			// With no entity this reads as false.
			get { return (base.Entity != null) ? base.Entity.IsDeleted : default(bool); }
			set
			{
                if (base.Entity != null)
                {
				    OnIsDeletedChanging(ref value);
				    if (!object.Equals(base.Entity.IsDeleted, value))
				    {
                        base.Entity.IsDeleted = value;
						AddConditionalIsDirty();

						OnIsDeletedChanged();
				    }
                    base.RaisePropertyChanged<bool>(() => IsDeleted);
                }
			}
		}
		#endregion

		#region RowIdentifier
		/// <summary>
		/// Gets or sets the RowIdentifier property value.
		/// </summary>
		public System.Guid RowIdentifier
		{
			// With no entity this returns Guid.Empty.
			get { return (base.Entity != null) ? base.Entity.RowIdentifier : default(System.Guid); }
			set
			{
                if (base.Entity != null)
                {
				    OnRowIdentifierChanging(ref value);
				    // Guids compare by value, so writing the same identifier again is skipped.
				    if (!object.Equals(base.Entity.RowIdentifier, value))
				    {
                        base.Entity.RowIdentifier = value;
						AddConditionalIsDirty();

						OnRowIdentifierChanged();
				    }
                    base.RaisePropertyChanged<System.Guid>(() => RowIdentifier);
                }
			}
		}
		#endregion

		#region PrtName
		/// <summary>
		/// Gets or sets the PrtName property value.
		/// </summary>
		public string PrtName
		{
			get { return (base.Entity != null) ? base.Entity.PrtName : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    OnPrtNameChanging(ref value);
				    // As with the other string fields, null and an empty string are unequal here,
				    // so replacing null with "" counts as a change.
				    if (!object.Equals(base.Entity.PrtName, value))
				    {
                        base.Entity.PrtName = value;
						AddConditionalIsDirty();

						OnPrtNameChanged();
				    }
                    base.RaisePropertyChanged<string>(() => PrtName);
                }
			}
		}
		#endregion


		#endregion
		/// <summary>
		/// The hooks the setters call. Any hook with no implementing part is removed by the
		/// compiler together with its calls, leaving the setter to compare, write, mark dirty and
		/// notify; the Changing hooks take the value by ref so they can alter what is stored.
		/// </summary>
		partial void OnPatIdChanging(ref string value);
		partial void OnPatIdChanged();
		partial void OnCountryIdChanging(ref string value);
		partial void OnCountryIdChanged();
		partial void OnPrtIdChanging(ref string value);
		partial void OnPrtIdChanged();
		partial void OnTitleChanging(ref string value);
		partial void OnTitleChanged();
		partial void OnDescriptionChanging(ref string value);
		partial void OnDescriptionChanged();
		partial void OnIsActiveChanging(ref bool value);
		partial void OnIsActiveChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnRowIdentifierChanging(ref System.Guid value);
		partial void OnRowIdentifierChanged();
		partial void OnPrtNameChanging(ref string value);
		partial void OnPrtNameChanged();
	}
}
