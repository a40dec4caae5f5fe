/*
 * Holds the filter for a receivables match search: a company and a date range, each passed through
 * to the wrapped MatchEntityARSearchRequest. The EndDate setter rewrites an incoming value to the
 * end of its day before comparing it, so the stored end covers that whole day. The fresh-entity
 * constructor calls OnInitialised after the base call.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MatchEntityARSearchRequestViewModel : BaseEntityWrapper<MatchEntityARSearchRequest>
    {

        #region properties
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public DateTime? StartDate
        {
            get => Entity == null ? default(DateTime?) : Entity.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity == null ? default(DateTime?) : Entity.EndDate;
            set
            {
                if (Entity != null)
                {
                    // Normalising happens before the Equals check, so picking the same day again
                    // with a different time does not mark the wrapper dirty.
                    OnEndDateChanging(ref value);
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        #endregion

        #region constructor
        public MatchEntityARSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MatchEntityARSearchRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnEndDateChanging(ref DateTime? value)
        {
            // Only the hour is tested. A time of 14:30 becomes 23:59:59 on the same day, but 23:05
            // is left unchanged, and a value already in hour 23 keeps its minutes, seconds and
            // milliseconds.
            if (value.HasValue && value.Value.Hour != 23)
            {
                value = value.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

            }
        }

        private void AddValidationRules()
        {
            // An empty string means valid. Only a missing date fails, and the order of StartDate
            // and EndDate is not checked.
            AddPropertyValidation(() => StartDate, () => !StartDate.HasValue ? "From date cannot be blank." : "");
            AddPropertyValidation(() => EndDate, () => !EndDate.HasValue ? "To date cannot be blank." : "");
        }


        public void SetDefaultDates()
        {
            // StartDate becomes midnight on 1 January of the current year. EndDate gets the
            // current time, which its setter moves to 23:59:59 today unless the current hour is
            // 23.
            StartDate = new DateTime(DateTime.Now.Year, 1, 1);
            EndDate = DateTime.Now;
        }

        #endregion
    }
}
