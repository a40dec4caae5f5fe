/*
 * Wraps one week's minutes record for editing: the week date and status are bound through to the
 * entity, and the status is mapped to a KPI colour category. Saving is delegated to the
 * weekly-minutes service through the base class's save hooks, which also supply the success
 * messages. Each setter marks the record dirty only when the value changes, and raises
 * PropertyChanged whenever an Entity exists.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WeeklyMinutesDetailsViewModel : BaseEntityWrapper<WeeklyMinutesDetails>
    {
        #region Private Fileds...
        private DateTime _prevWeekDate;
        private string _menuName;
        #endregion

        #region Public Properties...
        public DateTime WeekDate
        {
            get { return Entity?.WeekDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WeekDate, value))
                    {
                        Entity.WeekDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeekDate);
                }
            }
        }
        public WeeklyMinutesStatus? Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        /// The four known statuses each map to their own KPI. A null Status or any other value
        /// falls to the default, Amber. For example, Draft gives DarkPurple and Submitted gives
        /// Green. Because the switch sets the value in every branch, the initial Amber only
        /// restates the fallback.
        /// </summary>
        public KPI WeeklyMinutesStatusKpi
        {
            get
            {
                KPI statusKPI = KPI.Amber;
                switch (Status)
                {
                    case WeeklyMinutesStatus.Approved: statusKPI = KPI.Blue; break;
                    case WeeklyMinutesStatus.Draft: statusKPI = KPI.DarkPurple; break;
                    case WeeklyMinutesStatus.Incomplete: statusKPI = KPI.PaleRed; break;
                    case WeeklyMinutesStatus.Submitted: statusKPI = KPI.Green; break;
                    default: statusKPI = KPI.Amber; break;
                }
                return statusKPI;
            }
        }
        #endregion

        /// <summary>
        /// Called by the base class with the entity and token. A cancelled call returns a null
        /// result, while any other exception propagates to the base save logic.
        /// </summary>
        protected override async Task<UpdateResponse<WeeklyMinutesDetails>> ExecuteSave(WeeklyMinutesDetails entity, System.Threading.CancellationToken token)
        {
            UpdateResponse<WeeklyMinutesDetails> result = null;

            try
            {
                result = await VMService.DataService.VesselWeeklyMinuteService.SaveVesselWeeklyMinutes(entity, token);
            }
            catch (OperationCanceledException)
            {
                // Cancelled, consume the operation
            }

            return result;
        }

        protected override string GetSuccessSaveMessage(WeeklyMinutesDetails entity)
        {
            // The menu name fills the message placeholder. When MenuName is blank, the text
            // "Weekly Minutes" is used instead.
            return string.Format(Messages.WeeklyMinutesDetailsSavedMessage, (!string.IsNullOrWhiteSpace(MenuName) ? MenuName: "Weekly Minutes"));
        }

        /// <summary>
        /// Creating and saving report the same message, with the same fallback text for a blank
        /// MenuName.
        /// </summary>
        protected override string GetSuccessCreateMessage(WeeklyMinutesDetails entity)
        {
            return string.Format(Messages.WeeklyMinutesDetailsSavedMessage, (!string.IsNullOrWhiteSpace(MenuName) ? MenuName: "Weekly Minutes"));
        }
    }
}
