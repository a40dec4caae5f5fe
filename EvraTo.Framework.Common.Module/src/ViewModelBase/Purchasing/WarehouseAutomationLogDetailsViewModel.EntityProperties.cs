/*
 * Exposes a WarehouseAutomationLogDetails entity as bindable string properties that read and write
 * straight through to it. Each setter changes the entity only when the value differs, then calls
 * AddConditionalIsDirty. Constructors either wrap a supplied entity or create a fresh one. Both
 * paths pass isStartMarkingDirty through to the base, which defaults to true.
 */
using System;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class WarehouseAutomationLogDetailsViewModel : BaseEntityWrapper<WarehouseAutomationLogDetails>
    {
        /// <summary>
        /// With no entity, the getter returns null and the setter does nothing. An equal value,
        /// compared by object.Equals so null equals null, skips the write and
        /// AddConditionalIsDirty, yet RaisePropertyChanged still fires. The next four properties
        /// repeat this pattern.
        /// </summary>
        public string Action { get { return Entity != null ? Entity.Action : null; } set { if (Entity != null) { if (!object.Equals(Entity.Action, value)) { Entity.Action = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Action); } }}
		public string Description { get { return Entity != null ? Entity.Description : null; } set { if (Entity != null) { if (!object.Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Description); } }}
		public string UpdatedBy { get { return Entity != null ? Entity.UpdatedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedBy); } }}
		public string RoleIdentifier { get { return Entity != null ? Entity.RoleIdentifier : null; } set { if (Entity != null) { if (!object.Equals(Entity.RoleIdentifier, value)) { Entity.RoleIdentifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RoleIdentifier); } }}
		public string CountryName { get { return Entity != null ? Entity.CountryName : null; } set { if (Entity != null) { if (!object.Equals(Entity.CountryName, value)) { Entity.CountryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CountryName); } }}
		/// <summary>
		/// Defaults isStartMarkingDirty to true.
		/// </summary>
		public WarehouseAutomationLogDetailsViewModel(WarehouseAutomationLogDetails entity, INavigationContext context)
			: this(entity, context, true)
        {

        }

		/// <summary>
		/// Passes false as the third base argument, where the overload that builds its own entity
		/// passes true.
		/// </summary>
		public WarehouseAutomationLogDetailsViewModel(WarehouseAutomationLogDetails entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
        {

        }

		public WarehouseAutomationLogDetailsViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a newly constructed, empty entity.
		/// </summary>
		public WarehouseAutomationLogDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new WarehouseAutomationLogDetails(), context, true, isStartMarkingDirty, true)
		{
		}
		/// <summary>
		/// Passes nothing to the base, so no entity or context is supplied here.
		/// </summary>
		public WarehouseAutomationLogDetailsViewModel()
        {
        }
    }
}
