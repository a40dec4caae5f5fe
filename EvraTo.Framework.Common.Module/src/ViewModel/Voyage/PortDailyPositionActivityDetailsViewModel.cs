/*
 * Wraps a PortDailyPositionActivityDetails entity so a view can bind to each of its fields, with
 * reads and writes passed straight through to the Entity held by the base class. Every setter runs
 * the same steps in order: the Changing hook may rewrite the value, Object.Equals compares it with
 * the stored field, and only on a difference is the field written, AddConditionalIsDirty called
 * and the Changed hook run, before the change notification. The partial hook pairs declared at the
 * end are the only extension points; any hook left without a body drops out with its call, so the
 * value passes through untouched.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
	public partial class PortDailyPositionActivityDetailsViewModel : BaseEntityWrapper<PortDailyPositionActivityDetails>
	{
		/// <summary>
		/// Like the alert model, a missing entity makes every getter return its default and every
		/// setter a no-op, and a change is raised even when the value was unchanged.
		/// </summary>
		public String PdpId
		{
			// DebuggerStepThrough on both accessors makes the debugger step over them, so stepping
			// through a binding update skips this pass-through code.
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.PdpId : default(String); }
			// The Changing hook can rewrite the value by ref before the comparison, so the record
			// is marked dirty only when the final value differs from the stored one.
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnPdpIdChanging(ref value); if(!Object.Equals(Entity.PdpId, value)){ Entity.PdpId = value; AddConditionalIsDirty(); OnPdpIdChanged(); } RaisePropertyChanged(() => PdpId); } }
		}

		public String PosId
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.PosId : default(String); }
			// Strings compare ordinally and with case, so changing "abc" to "ABC" marks the record
			// dirty, and so does replacing a stored null with an empty string, since the two are
			// not equal.
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnPosIdChanging(ref value); if(!Object.Equals(Entity.PosId, value)){ Entity.PosId = value; AddConditionalIsDirty(); OnPosIdChanged(); } RaisePropertyChanged(() => PosId); } }
		}

		public String VesId
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.VesId : default(String); }
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnVesIdChanging(ref value); if(!Object.Equals(Entity.VesId, value)){ Entity.VesId = value; AddConditionalIsDirty(); OnVesIdChanged(); } RaisePropertyChanged(() => VesId); } }
		}

		public String PsfId
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.PsfId : default(String); }
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnPsfIdChanging(ref value); if(!Object.Equals(Entity.PsfId, value)){ Entity.PsfId = value; AddConditionalIsDirty(); OnPsfIdChanged(); } RaisePropertyChanged(() => PsfId); } }
		}

		public DateTime? PdpDate
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity == null ? default(DateTime?) : Entity.PdpDate; }
			// DateTime equality compares ticks only, so a value with the same ticks but a
			// different Kind counts as unchanged and leaves the record clean, while null against a
			// set date always counts as a change.
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnPdpDateChanging(ref value); if(!Object.Equals(Entity.PdpDate, value)){ Entity.PdpDate = value; AddConditionalIsDirty(); OnPdpDateChanged(); } RaisePropertyChanged(() => PdpDate); } }
		}

		public String Description
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.Description : default(String); }
			// The lambda gives RaisePropertyChanged the property name through an expression, so a
			// rename keeps the notification name in step, at the cost of building an expression
			// tree on each set.
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnDescriptionChanging(ref value); if(!Object.Equals(Entity.Description, value)){ Entity.Description = value; AddConditionalIsDirty(); OnDescriptionChanged(); } RaisePropertyChanged(() => Description); } }
		}

		public String RoleIdentifier
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.RoleIdentifier : default(String); }
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnRoleIdentifierChanging(ref value); if(!Object.Equals(Entity.RoleIdentifier, value)){ Entity.RoleIdentifier = value; AddConditionalIsDirty(); OnRoleIdentifierChanged(); } RaisePropertyChanged(() => RoleIdentifier); } }
		}

		/// <summary>
		/// RoleIdentifierName is stored apart from RoleIdentifier; setting one neither changes nor
		/// raises a change for the other, so keeping the pair matched is up to the caller.
		/// </summary>
		public String RoleIdentifierName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.RoleIdentifierName : default(String); }
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnRoleIdentifierNameChanging(ref value); if(!Object.Equals(Entity.RoleIdentifierName, value)){ Entity.RoleIdentifierName = value; AddConditionalIsDirty(); OnRoleIdentifierNameChanged(); } RaisePropertyChanged(() => RoleIdentifierName); } }
		}

		/// <summary>
		/// With no entity this reads as false, so a missing record looks the same as one that has
		/// not been deleted.
		/// </summary>
		public Boolean Deleted
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.Deleted : default(Boolean); }
			// The Changing hook gets the Boolean by ref, so it can turn an incoming true back into
			// the stored false; the comparison then sees no change and the record stays clean.
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnDeletedChanging(ref value); if(!Object.Equals(Entity.Deleted, value)){ Entity.Deleted = value; AddConditionalIsDirty(); OnDeletedChanged(); } RaisePropertyChanged(() => Deleted); } }
		}

		public String RecordedById
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.RecordedById : default(String); }
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnRecordedByIdChanging(ref value); if(!Object.Equals(Entity.RecordedById, value)){ Entity.RecordedById = value; AddConditionalIsDirty(); OnRecordedByIdChanged(); } RaisePropertyChanged(() => RecordedById); } }
		}

		/// <summary>
		/// As with the role pair, RecordedByName is kept apart from RecordedById, and only the
		/// property being set is notified.
		/// </summary>
		public String RecordedByName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity != null ? Entity.RecordedByName : default(String); }
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnRecordedByNameChanging(ref value); if(!Object.Equals(Entity.RecordedByName, value)){ Entity.RecordedByName = value; AddConditionalIsDirty(); OnRecordedByNameChanged(); } RaisePropertyChanged(() => RecordedByName); } }
		}

		/// <summary>
		/// Null is returned both when there is no entity and when no recorded date is set.
		/// </summary>
		public DateTime? RecordedDate
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{ return Entity == null ? default(DateTime?) : Entity.RecordedDate; }
			// A Changing hook that replaces the incoming date with null clears a stored date and
			// marks the record dirty.
			[System.Diagnostics.DebuggerStepThrough]
			set { if (Entity != null) { OnRecordedDateChanging(ref value); if(!Object.Equals(Entity.RecordedDate, value)){ Entity.RecordedDate = value; AddConditionalIsDirty(); OnRecordedDateChanged(); } RaisePropertyChanged(() => RecordedDate); } }
		}

		/// <summary>
		/// The view model starts with a new empty entity rather than null, so the setters take
		/// effect at once; OnCreated runs before OnInitialised, and isStartMarkingDirty is passed
		/// to the base class unchanged.
		/// </summary>
		public PortDailyPositionActivityDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new PortDailyPositionActivityDetails(), context, true, isStartMarkingDirty, true) { this.OnCreated(); this.OnInitialised(); } 
		/// <summary>
		/// Each Changing hook runs before the comparison and may rewrite the value; each Changed
		/// hook takes no arguments and runs only after the field is written and marked dirty, so it
		/// reads the new value from the entity.
		/// </summary>
		partial void OnPdpIdChanging(ref String value);
		partial void OnPdpIdChanged();
		partial void OnPosIdChanging(ref String value);
		partial void OnPosIdChanged();
		partial void OnVesIdChanging(ref String value);
		partial void OnVesIdChanged();
		partial void OnPsfIdChanging(ref String value);
		partial void OnPsfIdChanged();
		partial void OnPdpDateChanging(ref DateTime? value);
		partial void OnPdpDateChanged();
		partial void OnDescriptionChanging(ref String value);
		partial void OnDescriptionChanged();
		partial void OnRoleIdentifierChanging(ref String value);
		partial void OnRoleIdentifierChanged();
		partial void OnRoleIdentifierNameChanging(ref String value);
		partial void OnRoleIdentifierNameChanged();
		/// <summary>
		/// The hook for Deleted takes a plain Boolean, so unlike the nullable hooks it can never
		/// receive or pass on null.
		/// </summary>
		partial void OnDeletedChanging(ref Boolean value);
		partial void OnDeletedChanged();
		partial void OnRecordedByIdChanging(ref String value);
		partial void OnRecordedByIdChanged();
		partial void OnRecordedByNameChanging(ref String value);
		partial void OnRecordedByNameChanged();
		partial void OnRecordedDateChanging(ref DateTime? value);
		partial void OnRecordedDateChanged();
	}

}
