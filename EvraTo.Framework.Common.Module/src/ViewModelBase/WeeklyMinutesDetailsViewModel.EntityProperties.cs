/*
 * Wraps a weekly-minutes record for binding. Its identifiers and its operational, technical,
 * inspection and office-comment texts are exposed as string properties that read and write the
 * wrapped Entity directly. Each setter ignores writes when no Entity is present and flags the
 * record through AddConditionalIsDirty only when the value differs. It still raises a change
 * notification whenever an Entity exists. PrevWeekDate and MenuName are kept in view-model fields
 * and assigned through Set, so they never touch the record. The constructors follow the audit-log
 * wrapper: wrap a given record, build a new one, or take nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WeeklyMinutesDetailsViewModel : BaseEntityWrapper<WeeklyMinutesDetails>
    {
        /// <summary>
        /// Identifier strings pass through unchanged, with no format or emptiness check here, so
        /// any string, including null, is stored.
        /// </summary>
        public string WmnId
        {
            get { return Entity == null ? default(string) : Entity.WmnId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WmnId, value))
                    {
                        Entity.WmnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WmnId);
                }
            }
        }

        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// The getter returns null when Entity is null, so an unwrapped view model shows blank text
        /// rather than failing.
        /// </summary>
        public string Operational
        {
            get { return Entity == null ? default(string) : Entity.Operational; }
            set
            {
                if (Entity != null)
                {
                    // Because object.Equals compares by value, assigning an identical string (for
                    // example "OK" over "OK") leaves dirty tracking untouched but still notifies.
                    if (!object.Equals(Entity.Operational, value))
                    {
                        Entity.Operational = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Operational);
                }
            }
        }

        public string Technical
        {
            get { return Entity == null ? default(string) : Entity.Technical; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Technical, value))
                    {
                        Entity.Technical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Technical);
                }
            }
        }

        public string Inspections
        {
            get { return Entity == null ? default(string) : Entity.Inspections; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Inspections, value))
                    {
                        Entity.Inspections = value;
						AddConditionalIsDirty();
					}
					// This is raised even when the text was unchanged, as long as an Entity is
					// present.
					RaisePropertyChanged(() => Inspections);
				}
			}
		}
        public string OfficeComments
        {
            get { return Entity == null ? default(string) : Entity.OfficeComments; }
            set
            {
                if (Entity != null)
                {
                    // A change from null to empty counts as an edit here too and flags the record.
                    if (!object.Equals(Entity.OfficeComments, value))
                    {
                        Entity.OfficeComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeComments);
                }
            }
        }

		/// <summary>
		/// This value is held on the view model, not on Entity. Assigning it skips
		/// AddConditionalIsDirty and does not alter the wrapped record's data.
		/// </summary>
		public DateTime PrevWeekDate
		{
			get { return _prevWeekDate; }
			set { Set(() => PrevWeekDate, ref _prevWeekDate, value); }
		}

		public WeeklyMinutesDetailsViewModel(WeeklyMinutesDetails entity, INavigationContext context) : this(entity, context, true)
        {            
        }
        /// <summary>
        /// A supplied record goes to the base with false as the third argument. The context-only
        /// constructors below pass true with a new WeeklyMinutesDetails instead.
        /// </summary>
        public WeeklyMinutesDetailsViewModel(WeeklyMinutesDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

		public WeeklyMinutesDetailsViewModel(INavigationContext context) : this(context, true)
		{
		}
		/// <summary>
		/// Builds an empty record so the entity-backed setters take effect from the start.
		/// </summary>
		public WeeklyMinutesDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WeeklyMinutesDetails(), context, true, isStartMarkingDirty, true)
		{
        }
        /// <summary>
        /// No entity or context reaches the base class here, so entity-backed properties read null
        /// and drop writes while Entity is null.
        /// </summary>
        public WeeklyMinutesDetailsViewModel()
        {
        }
        /// <summary>
        /// Like PrevWeekDate, this value lives only on the view model and never marks the record
        /// dirty.
        /// </summary>
        public string MenuName
        {
            get { return _menuName; }
            set { Set(() => MenuName, ref _menuName, value); }
        }

    }
}
