/*
 * Wraps a UserPreferenceCategoryDetailReposne so a view can bind to its eight fields, with each
 * property reading from and writing to Entity and no field state kept in the wrapper itself. The
 * two constructors differ only in the isStartMarkingDirty value they hand on. The two-argument
 * form passes true to the three-argument one, which forwards the entity, the context, fixed false
 * and true flags and the caller's choice to the base. Values pass through unchanged; nothing here
 * validates the ids or relates them to one another.
 */
using System;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserPreferenceCategoryDetailReposneViewModel : BaseEntityWrapper<UserPreferenceCategoryDetailReposne>
    {
        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so the
        /// base is initialised once, from that constructor.
        /// </summary>
        public UserPreferenceCategoryDetailReposneViewModel(UserPreferenceCategoryDetailReposne entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The false and the final true passed to the base are fixed for this wrapper; only
        /// isStartMarkingDirty varies by caller.
        /// </summary>
        public UserPreferenceCategoryDetailReposneViewModel(UserPreferenceCategoryDetailReposne entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Every property here forwards to Entity; with no Entity the getter gives the type's
        /// default and the setter does nothing, not even raise a change notice.
        /// </summary>
        public string PcdId
        {
            get { return Entity == null ? default(string) : Entity.PcdId; }
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only when the value really differs, so rebinding the
                    // same value leaves the record clean.
                    if (!Object.Equals(Entity.PcdId, value))
                    {
                        Entity.PcdId = value;
                        AddConditionalIsDirty();
                    }
                    // The change notice is raised even when the value was equal, so bound controls
                    // refresh after any set while an Entity exists.
                    RaisePropertyChanged(() => PcdId);
                }
            }
		}
		
        /// <summary>
        /// Name and ParameterValue are plain strings. ParameterValue is not parsed, so "10" and
        /// "10.0" count as different values, and switching between them marks the record dirty.
        /// </summary>
        public string Name
		{
            get { return Entity == null ? default(string) : Entity.Name; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
		}
		
        public string ParameterValue
		{
            get { return Entity == null ? default(string) : Entity.ParameterValue; }
            set
            {
                if (Entity != null)
                {
                    // A value of only spaces is stored as given and counts as different from an
                    // empty string.
                    if (!Object.Equals(Entity.ParameterValue, value))
                    {
                        Entity.ParameterValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterValue);
                }
            }
		}
		
        /// <summary>
        /// UserId, VesselId, OfficeId and CountryId are separate fields; setting one leaves the
        /// others as they are, and nothing checks that any of them is filled.
        /// </summary>
        public string UserId
		{
            get { return Entity == null ? default(string) : Entity.UserId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
		}
		
        public string VesselId
		{
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
		}
		
        public string OfficeId
		{
            get { return Entity == null ? default(string) : Entity.OfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
		}
		
        public string CountryId
		{
            get { return Entity == null ? default(string) : Entity.CountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
		}
		
        /// <summary>
        /// Object.Equals on the nullable date treats two nulls as equal, so clearing an already
        /// empty date does not mark the record dirty.
        /// </summary>
        public DateTime? CreatedDate
		{
            // A missing Entity and a stored null both read as null here, so a view cannot tell
            // them apart through this property.
            get { return Entity == null ? default(DateTime?) : Entity.CreatedDate; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both DateTime? values, and two set dates are compared by
                    // ticks alone. Setting 09:00 over 09:00 with a different Kind therefore counts
                    // as no change.
                    if (!Object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
		}
    }
}
