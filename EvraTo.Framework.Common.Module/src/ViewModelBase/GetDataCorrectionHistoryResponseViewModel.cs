/*
 * Wraps a GetDataCorrectionHistoryResponse so its change-history fields can be bound: old and new
 * value, who made the change, when, role, attribute, description and action. Each property reads
 * from Entity and returns the type's default when there is none. Each setter does nothing without
 * an Entity; otherwise it stores a differing value, calls AddConditionalIsDirty and then raises
 * PropertyChanged whether or not the value differed. There are no Changing or Changed hooks, so
 * values are stored exactly as given, and the constructors that omit isStartMarkingDirty pass
 * true.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom;
using EvraTo.Framework.Common.DataServiceContracts.Core;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class GetDataCorrectionHistoryResponseViewModel : BaseEntityWrapper<GetDataCorrectionHistoryResponse>
    {
        public String NewValue
        {
            get => Entity == null ? default(String) : Entity.NewValue;
            set
            {
                if (Entity != null)
                {
                    // Equals on strings is an ordinal, case-sensitive comparison, so a change in
                    // letter case alone counts as a change and marks the view model dirty.
                    if (!Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        public String OldValue
        {
            get => Entity == null ? default(String) : Entity.OldValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        public String UpdatedBy
        {
            get => Entity == null ? default(String) : Entity.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public DateTime UpdatedOn
        {
            // With no Entity this reads DateTime.MinValue rather than null, so a binding shows
            // that date instead of a blank.
            get => Entity == null ? default(DateTime) : Entity.UpdatedOn;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning the same
                    // ticks with a different Kind (Local instead of Utc) is therefore treated as
                    // unchanged, and the old Kind stays on the entity.
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public DateTime UpdatedOnUTC
        {
            get => Entity == null ? default(DateTime) : Entity.UpdatedOnUTC;
            set
            {
                if (Entity != null)
                {
                    // Nothing here converts between UpdatedOn and UpdatedOnUTC, so each one has to
                    // be set on its own.
                    if (!Equals(Entity.UpdatedOnUTC, value))
                    {
                        Entity.UpdatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOnUTC);
                }
            }
        }

        public String UserRole
        {
            get => Entity == null ? default(String) : Entity.UserRole;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        // Every setter in this class uses AddConditionalIsDirty, never AddIsDirty.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }

        public String AttributeName
        {
            get => Entity == null ? default(String) : Entity.AttributeName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }

        public String Description
        {
            get => Entity == null ? default(String) : Entity.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public String ActionName
        {
            get => Entity == null ? default(String) : Entity.ActionName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionName, value))
                    {
                        Entity.ActionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionName);
                }
            }
        }
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public GetDataCorrectionHistoryResponseViewModel(GetDataCorrectionHistoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {

        }
        /// <summary>
        /// Passes false as the third base argument because the entity is supplied; the context-only
        /// overload passes true along with a new GetDataCorrectionHistoryResponse.
        /// </summary>
        public GetDataCorrectionHistoryResponseViewModel(GetDataCorrectionHistoryResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }
        public GetDataCorrectionHistoryResponseViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        public GetDataCorrectionHistoryResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new GetDataCorrectionHistoryResponse(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Calls the base parameterless constructor and supplies no entity; while Entity is null,
        /// every getter here returns its default and every setter is ignored.
        /// </summary>
        public GetDataCorrectionHistoryResponseViewModel()
        {

        }
    }
}
