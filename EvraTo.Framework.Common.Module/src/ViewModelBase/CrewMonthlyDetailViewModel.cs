/*
 * Wraps a work-and-rest crew monthly detail entity so a view can bind to it. Each property reads
 * from and writes to the wrapped entity, calls the partial changing and changed hooks, and marks
 * the wrapper dirty. The wrapper also builds a one-line comment message from the drill,
 * medical-leave and missing-comment flags. Cleanup empties the crew error collection before the
 * base cleanup runs.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMonthlyDetailViewModel : BaseEntityWrapper<Contracts.Custom.WorkAndRest.CrewMonthlyDetail>
    {
        private KPI _workAndRestStatusColour;
        private string _workAndRestStatusShortCode;
        private string _workAndRestStatusDescription;
        private bool? _isCurrentDate;

        public DateTime? TransactionDate
        {
            get { return Entity?.TransactionDate; }
            // When there is no entity, the setter does nothing. The changing hook gets the value
            // by ref, so it can alter the value before the equality check. The property change is
            // raised even when the value was equal, but the entity is only dirtied when the value
            // differs.
            set { if (Entity != null) { OnTransactionDateChanging(ref value); if (!Equals(Entity.TransactionDate, value)) { Entity.TransactionDate = value; AddIsDirty(); OnTransactionDateChanged(); } RaisePropertyChanged(() => TransactionDate); } }
        }
        public bool? IsWatch
        {
            get { return Entity?.IsWatch; }
            set { if (Entity != null) { OnIsWatchChanging(ref value); if (!Equals(Entity.IsWatch, value)) { Entity.IsWatch = value; AddIsDirty(); OnIsWatchChanged(); } RaisePropertyChanged(() => IsWatch); } }
        }
        public WorkAndRestStatus? Status
        {
            get { return Entity?.Status; }
            set { if (Entity != null) { OnStatusChanging(ref value); if (!Equals(Entity.Status, value)) { Entity.Status = value; AddIsDirty(); OnStatusChanged(); } RaisePropertyChanged(() => Status); } }
        }
        /// <summary>
        /// True when any one of the three flags is set.
        /// </summary>
        public bool ShowErrorTriangle { get { return HasDrill || HasMedicalLeave || IsErrorWithNoComment ? true : false; } }

        /// <summary>
        /// Joins the drill/medical text and the missing-comment text. A space is added only when
        /// both parts are present. With medical leave and a missing comment, the result is "Has
        /// medical leave on this day. Comment is not filled against warning."; with neither, the
        /// result is an empty string.
        /// </summary>
        private string GetCommentMessage()
        {
            string strMessage = string.Empty;
            if (!string.IsNullOrWhiteSpace(GetDrillMedicalMessage()))
            {
                strMessage += GetDrillMedicalMessage();                
            }
            if (!string.IsNullOrWhiteSpace(GetErrorWithNoCommentMessage()))
            {
                if (!string.IsNullOrWhiteSpace(strMessage))
                {
                    strMessage += " ";
                }
                strMessage += GetErrorWithNoCommentMessage();
            }
            return strMessage;
        }

        /// <summary>
        /// The combined case is checked first. Otherwise a day with both flags would report only
        /// medical leave.
        /// </summary>
        private string GetDrillMedicalMessage()
        {
            if (HasMedicalLeave && HasDrill)
            {
                return "Has medical leave and performed a drill on this day.";
            }
            else if (HasMedicalLeave)
            {
                return "Has medical leave on this day.";
            }
            else if (HasDrill)
            {
                return "Has performed a drill on this day.";
            }
            return string.Empty;
        }

        private string GetErrorWithNoCommentMessage()
        {
            if (IsErrorWithNoComment)
            {
                return "Comment is not filled against warning."; 
            }
            return string.Empty;
        }

        /// <summary>
        /// The collection is cleared and then released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(CrewErrors != null)
            {
                CrewErrors.Clear();
                CrewErrors = null;
            }
            base.Cleanup();
        }
    }
}
