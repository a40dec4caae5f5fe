/*
 * Wraps one office MoC task attribute detail record for binding, exposing nine of its fields as
 * properties that read through to the shared Entity and write back to it. Each setter follows the
 * same order. The write is dropped if there is no record, then a partial Changing hook may rewrite
 * the value. On a real difference the value is stored and AddConditionalIsDirty and the Changed
 * hook run, and a property-changed notification follows either way. The constructor gives the base
 * a freshly created empty record, then calls OnCreated and then OnInitialised.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using ModuleOfficeMoc = EvraTo.Framework.Common.Model.Marine.OfficeMoc;


namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    public partial class OfficeMocTaskAttributeDetailViewModel :
        BaseEntityWrapper<ModuleOfficeMoc.OfficeMocTaskAttributeDetail>
    {
		#region Properties

		/// <summary>
		/// Same pattern as the other wrappers. With no record, reads give defaults and writes are
		/// dropped. Only a real change after the Changing hook touches the record.
		/// </summary>
		public string MsaId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.MsaId;
			}
			set
			{
				if (Entity == null)
					return;

				// The hook receives the value by ref, so it can replace the incoming value before
				// the comparison, and the replaced value is what gets stored.
				OnMsaIdChanging(ref value);
				// object.Equals treats two nulls as equal and compares string contents, so
				// assigning the same text again stores nothing, while null and an empty string
				// count as different.
				if (!object.Equals(Entity.MsaId, value))
				{
					Entity.MsaId = value;
					AddConditionalIsDirty();
					OnMsaIdChanged();
				}
				// This notification is raised after every write that reaches this point, even when
				// the value was equal and nothing was stored.
				RaisePropertyChanged(() => this.MsaId);
			}
		}

		public string VesselId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.VesselId;
			}
			set
			{
				if (Entity == null)
					return;

				OnVesselIdChanging(ref value);
				if (!object.Equals(Entity.VesselId, value))
				{
					Entity.VesselId = value;
					// Dirty marking and the Changed hook run only after the record already holds
					// the new value.
					AddConditionalIsDirty();
					OnVesselIdChanged();
				}
				RaisePropertyChanged(() => this.VesselId);
			}
		}

		public string MoaId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.MoaId;
			}
			set
			{
				if (Entity == null)
					return;

				OnMoaIdChanging(ref value);
				if (!object.Equals(Entity.MoaId, value))
				{
					Entity.MoaId = value;
					AddConditionalIsDirty();
					OnMoaIdChanged();
				}
				RaisePropertyChanged(() => this.MoaId);
			}
		}

		public string SsmId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.SsmId;
			}
			set
			{
				if (Entity == null)
					return;

				OnSsmIdChanging(ref value);
				if (!object.Equals(Entity.SsmId, value))
				{
					Entity.SsmId = value;
					AddConditionalIsDirty();
					OnSsmIdChanged();
				}
				RaisePropertyChanged(() => this.SsmId);
			}
		}

		public string ReferenceId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.ReferenceId;
			}
			set
			{
				if (Entity == null)
					return;

				OnReferenceIdChanging(ref value);
				if (!object.Equals(Entity.ReferenceId, value))
				{
					Entity.ReferenceId = value;
					AddConditionalIsDirty();
					OnReferenceIdChanged();
				}
				RaisePropertyChanged(() => this.ReferenceId);
			}
		}

		public string TextValue
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.TextValue;
			}
			set
			{
				if (Entity == null)
					return;

				OnTextValueChanging(ref value);
				if (!object.Equals(Entity.TextValue, value))
				{
					Entity.TextValue = value;
					AddConditionalIsDirty();
					OnTextValueChanged();
				}
				RaisePropertyChanged(() => this.TextValue);
			}
		}

		/// <summary>
		/// This is a three-state value. With no record it reads null, the same as an unset value on
		/// a real record.
		/// </summary>
		public bool? BitValue
		{
			get
			{
				return Entity == null ? default(bool?) : Entity.BitValue;
			}
			set
			{
				if (Entity == null)
					return;

				// Because the value is bool? by ref, the hook may also turn a value into null or
				// null into a value before the comparison.
				OnBitValueChanging(ref value);
				// null, true and false are three distinct states here. Moving from null to false
				// is a change and marks the record dirty.
				if (!object.Equals(Entity.BitValue, value))
				{
					Entity.BitValue = value;
					AddConditionalIsDirty();
					OnBitValueChanged();
				}
				RaisePropertyChanged(() => this.BitValue);
			}
		}

		/// <summary>
		/// Deletion is a flag stored on the record and tracked like any other edit.
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				if (Entity == null)
					return default(bool);

				return Entity.IsDeleted;
			}
			set
			{
				if (Entity == null)
					return;

				OnIsDeletedChanging(ref value);
				// Both sides box to bool, so Equals compares them by value: writing false over
				// false stores nothing and marks nothing dirty.
				if (!object.Equals(Entity.IsDeleted, value))
				{
					Entity.IsDeleted = value;
					AddConditionalIsDirty();
					OnIsDeletedChanged();
				}
				RaisePropertyChanged(() => this.IsDeleted);
			}
		}

		public string AttributeDescription
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.AttributeDescription;
			}
			set
			{
				if (Entity == null)
					return;

				OnAttributeDescriptionChanging(ref value);
				// The description goes through the same hook, compare and store steps as the
				// identifier fields, so an unchanged description never marks the record dirty.
				if (!object.Equals(Entity.AttributeDescription, value))
				{
					Entity.AttributeDescription = value;
					AddConditionalIsDirty();
					OnAttributeDescriptionChanged();
				}
				RaisePropertyChanged(() => this.AttributeDescription);
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Starts from a new, empty attribute record. OnCreated runs before OnInitialised.
		/// </summary>
		public OfficeMocTaskAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ModuleOfficeMoc.OfficeMocTaskAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
            // These run only after the base constructor has received the new empty record.
            OnCreated();
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// None of these partial hooks has a body here. Where no other part of the class supplies
        /// one, calling it does nothing, and its arguments are not evaluated.
        /// </summary>
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnMoaIdChanging(ref string value);
        partial void OnMoaIdChanged();
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
        partial void OnReferenceIdChanging(ref string value);
        partial void OnReferenceIdChanged();
        partial void OnTextValueChanging(ref string value);
        partial void OnTextValueChanged();
        partial void OnBitValueChanging(ref bool? value);
        partial void OnBitValueChanged();
        /// <summary>
        /// If OnIsDeletedChanging rewrites true to false on a record already holding false, Equals
        /// finds no change. Nothing is stored and only the notification fires.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnAttributeDescriptionChanging(ref string value);
        partial void OnAttributeDescriptionChanged();
    }
}
