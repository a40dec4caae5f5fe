/*
 * Wraps a comment history record so bindings can read and write its fields with change tracking.
 * Each setter runs its Changing hook, writes only when the value differs, marks the wrapper dirty,
 * runs its Changed hook, and then raises notification. With no record, reads return the type's
 * default and writes are dropped before any hook runs. The constructor hands a fresh record to the
 * base and then runs the creation hooks.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using ModuleOfficeMoc = EvraTo.Framework.Common.Model.Marine.OfficeMoc;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    public partial class OfficeMOCTaskBreakDownCommentHistoryViewModel :
        BaseEntityWrapper<ModuleOfficeMoc.OfficeMOCTaskBreakDownCommentHistory>
    {
		#region Properties

		/// <summary>
		/// Same pattern as the other wrappers. The Changing hook may rewrite the value, and only a
		/// real change reaches the record, the dirty mark and the Changed hook.
		/// </summary>
		public string MsaId
		{
			get
			{
				// A missing record and a record whose MsaId is null read the same, so callers
				// cannot tell the two apart.
				if (Entity == null)
					return default(string);

				return Entity.MsaId;
			}
			set
			{
				// Leaving here skips the hooks, the dirty mark and notification, so a value bound
				// before a record exists is lost without notice.
				if (Entity == null)
					return;

				OnMsaIdChanging(ref value);
				// object.Equals compares strings by content and treats two nulls as equal, so
				// writing "A" over "A", or null over null, writes nothing and marks nothing dirty.
				if (!object.Equals(Entity.MsaId, value))
				{
					Entity.MsaId = value;
					// The record is written first, so the Changed hook below already reads the new
					// value from it.
					AddConditionalIsDirty();
					OnMsaIdChanged();
				}
				// Notification is raised even when nothing was written, so a binding whose value
				// the Changing hook rewrote reads back what the record holds.
				RaisePropertyChanged(() => this.MsaId);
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

		public string Comment
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.Comment;
			}
			set
			{
				if (Entity == null)
					return;

				OnCommentChanging(ref value);
				if (!object.Equals(Entity.Comment, value))
				{
					Entity.Comment = value;
					AddConditionalIsDirty();
					OnCommentChanged();
				}
				RaisePropertyChanged(() => this.Comment);
			}
		}

		public string FirstName
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.FirstName;
			}
			set
			{
				if (Entity == null)
					return;

				OnFirstNameChanging(ref value);
				if (!object.Equals(Entity.FirstName, value))
				{
					Entity.FirstName = value;
					AddConditionalIsDirty();
					OnFirstNameChanged();
				}
				RaisePropertyChanged(() => this.FirstName);
			}
		}

		public string LastName
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.LastName;
			}
			set
			{
				if (Entity == null)
					return;

				OnLastNameChanging(ref value);
				if (!object.Equals(Entity.LastName, value))
				{
					Entity.LastName = value;
					AddConditionalIsDirty();
					OnLastNameChanged();
				}
				RaisePropertyChanged(() => this.LastName);
			}
		}

		/// <summary>
		/// With no record this reads null, the same as a comment whose date is unset.
		/// </summary>
		public DateTime? CreatedDate
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.CreatedDate;
			}
			set
			{
				if (Entity == null)
					return;

				OnCreatedDateChanging(ref value);
				// DateTime equality compares ticks and ignores Kind, so a local and a UTC value
				// with the same ticks count as equal and are not written.
				if (!object.Equals(Entity.CreatedDate, value))
				{
					Entity.CreatedDate = value;
					AddConditionalIsDirty();
					OnCreatedDateChanged();
				}
				RaisePropertyChanged(() => this.CreatedDate);
			}
		}

		public bool IsDeleted
		{
			get
			{
				// Reads false with no record, the same as a record that is not marked deleted.
				if (Entity == null)
					return default(bool);

				return Entity.IsDeleted;
			}
			set
			{
				if (Entity == null)
					return;

				OnIsDeletedChanging(ref value);
				if (!object.Equals(Entity.IsDeleted, value))
				{
					Entity.IsDeleted = value;
					AddConditionalIsDirty();
					OnIsDeletedChanged();
				}
				RaisePropertyChanged(() => this.IsDeleted);
			}
		}

		/// <summary>
		/// With no record this reads null. Guid values compare by value, so writing the same
		/// identifier again is not a change.
		/// </summary>
		public Guid? RowIdentifier
		{
			get
			{
				return Entity == null ? default(Guid?) : Entity.RowIdentifier;
			}
			set
			{
				if (Entity == null)
					return;

				OnRowIdentifierChanging(ref value);
				if (!object.Equals(Entity.RowIdentifier, value))
				{
					Entity.RowIdentifier = value;
					AddConditionalIsDirty();
					OnRowIdentifierChanged();
				}
				RaisePropertyChanged(() => this.RowIdentifier);
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Starts from a new, empty comment record. OnCreated runs before OnInitialised.
		/// </summary>
		public OfficeMOCTaskBreakDownCommentHistoryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ModuleOfficeMoc.OfficeMOCTaskBreakDownCommentHistory(), context, true, isStartMarkingDirty, true)
        {
            // Both run after the base constructor, and any property they set passes through the
            // same setters and dirty rules as any other write.
            OnCreated();
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Partial methods with no implementation are removed together with their calls, so an
        /// unimplemented hook costs nothing. A Changing hook that sets the value to what the record
        /// already holds turns the write into a no-op, but notification still fires.
        /// </summary>
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnReferenceIdChanging(ref string value);
        partial void OnReferenceIdChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnFirstNameChanging(ref string value);
        partial void OnFirstNameChanged();
        partial void OnLastNameChanging(ref string value);
        partial void OnLastNameChanged();
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnRowIdentifierChanging(ref Guid? value);
        partial void OnRowIdentifierChanged();
    }
}
