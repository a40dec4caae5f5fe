using System;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public class WarehouseAutomationLogDetailsViewModel : BaseEntityWrapper<WarehouseAutomationLogDetails>
    {
        /// <summary>
        /// While Entity is null, setters store nothing and raise no notification. An equal value
        /// skips dirty marking but still raises PropertyChanged. The setters below follow the same
        /// pattern.
        /// </summary>
        public string Action { get { return Entity != null ? Entity.Action : null; } set { if (Entity != null) { if (!object.Equals(Entity.Action, value)) { Entity.Action = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Action); } }}
		public string Description { get { return Entity != null ? Entity.Description : null; } set { if (Entity != null) { if (!object.Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Description); } }}
		public string UpdatedBy { get { return Entity != null ? Entity.UpdatedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedBy); } }}
		public string RoleIdentifier { get { return Entity != null ? Entity.RoleIdentifier : null; } set { if (Entity != null) { if (!object.Equals(Entity.RoleIdentifier, value)) { Entity.RoleIdentifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RoleIdentifier); } }}
		/// <summary>
		/// object.Equals compares the nullable values, so null against null counts as unchanged.
		/// </summary>
		public DateTime? LocalDateTime { get { return Entity != null ? Entity.LocalDateTime : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.LocalDateTime, value)) { Entity.LocalDateTime = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LocalDateTime); } }}
		public DateTime? UTCDateTime { get { return Entity != null ? Entity.UTCDateTime : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.UTCDateTime, value)) { Entity.UTCDateTime = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UTCDateTime); } }}
		public string CountryName { get { return Entity != null ? Entity.CountryName : null; } set { if (Entity != null) { if (!object.Equals(Entity.CountryName, value)) { Entity.CountryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CountryName); } }}
		public string LocalDate
		{
			get
			{
				if (Entity != null && Entity.LocalDateTime.HasValue)
				{
					// Two-digit day, abbreviated month name in the current culture, four-digit
					// year; the time of day is dropped.
					return Entity.LocalDateTime.Value.ToString("dd MMM yyyy");
				}
				else
				{
					return null;
				}
			}
		}
		public string UTCDate
		{
			get
			{
				if (Entity != null && Entity.UTCDateTime.HasValue)
				{
					// Same format as LocalDate, applied to the stored UTC value without
					// conversion.
					return Entity.UTCDateTime.Value.ToString("dd MMM yyyy");
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Overloads without isStartMarkingDirty pass true.
		/// </summary>
		public WarehouseAutomationLogDetailsViewModel(WarehouseAutomationLogDetails entity, INavigationContext context)
			: this(entity, context, true)
        {

        }

		public WarehouseAutomationLogDetailsViewModel(WarehouseAutomationLogDetails entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
        {

        }

		public WarehouseAutomationLogDetailsViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a newly created entity and passes true as the base's third argument, where the
		/// entity-taking constructors pass false.
		/// </summary>
		public WarehouseAutomationLogDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new WarehouseAutomationLogDetails(), context, true, isStartMarkingDirty, true)
		{
		}
		public WarehouseAutomationLogDetailsViewModel()
        {
        }
    }
}
