using System;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Entities.Bridge;
using EvraTo.DataServices.Shared.Entities.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Master;
using EvraTo.DataServices.Shared.Enumerations.ShipSure;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.VCommon;
using EvraTo.Framework.Common.Helper;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one weekly minutes record and saves it through the weekly minutes data service.
    /// Entity-backed properties drop writes when there is no entity. They mark the model dirty only
    /// on a real change.
    /// </summary>
    public class WeeklyMinutesDetailsViewModel : BaseEntityWrapper<WeeklyMinutesDetails>
    {
        /// <summary>
        /// Both fields exist only on the view model. ExecuteSave sends just the entity, so neither
        /// PrevWeekDate nor MenuName is ever saved.
        /// </summary>
        private DateTime _prevWeekDate;
        private string _menuName;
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
        /// DateTime equality compares ticks only. Changing just the Kind of WeekDate neither
        /// updates the entity nor marks the model dirty.
        /// </summary>
        public DateTime WeekDate
        {
            get { return Entity == null ? default(DateTime) : Entity.WeekDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WeekDate, value))
                    {
                        Entity.WeekDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeekDate);
                }
            }
        }

        public string Operational
        {
            get { return Entity == null ? default(string) : Entity.Operational; }
            set
            {
                if (Entity != null)
                {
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
        /// WeeklyMinutesStatusKpi is derived from this value. This setter raises a change only for
        /// Status, so anything bound to the KPI has to be refreshed by other means.
        /// </summary>
        public WeeklyMinutesStatus? Status
        {
            get { return Entity == null ? default(WeeklyMinutesStatus?) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

		/// <summary>
		/// Held on the view model only. Setting it never touches the entity or the saved data.
		/// </summary>
		public DateTime PrevWeekDate
		{
			get { return _prevWeekDate; }
			set { Set(() => PrevWeekDate, ref _prevWeekDate, value); }
		}

		/// <summary>
		/// Chains with isStartMarkingDirty set to true.
		/// </summary>
		public WeeklyMinutesDetailsViewModel(WeeklyMinutesDetails entity, INavigationContext context) : this(entity, context, true)
        {            
        }
        public WeeklyMinutesDetailsViewModel(WeeklyMinutesDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

		public WeeklyMinutesDetailsViewModel(INavigationContext context) : this(context, true)
		{
		}
		/// <summary>
		/// Builds a new empty record. The third base argument is true here and false in the
		/// existing-record constructor.
		/// </summary>
		public WeeklyMinutesDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WeeklyMinutesDetails(), context, true, isStartMarkingDirty, true)
		{
        }
        public WeeklyMinutesDetailsViewModel()
        {
        }
        /// <summary>
        /// Used only to build the success messages. A null, empty or whitespace name falls back to
        /// the default title.
        /// </summary>
        public string MenuName
        {
            get { return _menuName; }
            set { Set(() => MenuName, ref _menuName, value); }
        }
        /// <summary>
        /// Recomputed from Status on every read, with nothing cached. Agreed maps to Green, Open to
        /// AmberFlash, Acknowledged to AckGreen and Disagreed to Red.
        /// </summary>
        public KPI WeeklyMinutesStatusKpi
        {
            get
            {
                // Stays KPI.Null when Status is null or any value other than the four listed
                // below.
                KPI KPI = KPI.Null;
                switch (Status)
                {
                    case WeeklyMinutesStatus.Agreed:
                        KPI = KPI.Green;
                        break;
                    case WeeklyMinutesStatus.Open:
                        KPI = KPI.AmberFlash;
                        break;
                    case WeeklyMinutesStatus.Acknowledged:
                        KPI = KPI.AckGreen;
                        break;
                    case WeeklyMinutesStatus.Disagreed:
                        KPI = KPI.Red;
                        break;
                    default:
                        KPI = KPI.Null;
                        break;
                }
                return KPI;
            }
        }

        /// <summary>
        /// A cancelled save is swallowed and yields null, so callers must accept a null response.
        /// Any other exception propagates unchanged. The token is passed through so the service can
        /// stop early.
        /// </summary>
        protected override async Task<UpdateResponse<WeeklyMinutesDetails>> ExecuteSave(WeeklyMinutesDetails entity, CancellationToken token)
        {
            UpdateResponse<WeeklyMinutesDetails> result = null;
            try
            {
                result = await VMService.DataService.VesselWeeklyMinuteService.SaveVesselWeeklyMinutes(entity, token);
            }
            catch (OperationCanceledException)
            {

            }
            // This is null when the save was cancelled before the service returned.
            return result;

        }
        /// <summary>
        /// For example, a MenuName of "Minutes" is formatted into the message. A MenuName of "" or
        /// "   " gives "Weekly Minutes" instead.
        /// </summary>
        protected override string GetSuccessSaveMessage(WeeklyMinutesDetails entity)
        {
            return string.Format(Messages.WeeklyMinutesDetailsSavedMessage, !string.IsNullOrWhiteSpace(MenuName) ? MenuName : "Weekly Minutes");
        }
        /// <summary>
        /// Uses the same message as an ordinary save, so creating and updating show identical text.
        /// </summary>
        protected override string GetSuccessCreateMessage(WeeklyMinutesDetails entity)
        {
            return string.Format(Messages.WeeklyMinutesDetailsSavedMessage, !string.IsNullOrWhiteSpace(MenuName) ? MenuName : "Weekly Minutes");
        }
    }
}
