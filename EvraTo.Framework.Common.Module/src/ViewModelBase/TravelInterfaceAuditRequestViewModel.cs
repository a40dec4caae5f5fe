/*
 * Wraps a TravelInterfaceAuditRequest, exposing company, voucher, account and an invoice date
 * range through change-tracking properties that write to the inherited Entity. AddValidationRules
 * registers two checks with the base class through AddPropertyValidation. One requires a start
 * date. The other requires an end date that falls on or after the start day. Each check returns
 * string.Empty when it passes and a message otherwise.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TravelInterfaceAuditRequestViewModel : BaseEntityWrapper<TravelInterfaceAuditRequest>
    {
        /// <summary>
        /// A public field, not a property: it is kept on this wrapper rather than on Entity, raises
        /// no change notification and does not mark the wrapper dirty.
        /// </summary>
        public string CompanyName;
        public string CmpId
        {
            get { return Entity == null ? null : Entity.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public string Voucher
        {
            get { return Entity == null ? null : Entity.Voucher; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Voucher);
                }
            }
        }

        /// <summary>
        /// Feeds the From-date rule in AddValidationRules and the range test of the To-date rule.
        /// </summary>
        public DateTime? InvStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvStartDate, value))
                    {
                        Entity.InvStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvStartDate);
                }
            }
        }

        public DateTime? InvEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvEndDate, value))
                    {
                        Entity.InvEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvEndDate);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity == null ? null : Entity.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        #region Method

        private void AddValidationRules()
        {
            // The rule for InvStartDate only checks presence; its relation to the end date is
            // checked in the InvEndDate rule.
            base.AddPropertyValidation(() =>
                                      InvStartDate,
                                      () =>
                                      {
                                          if (InvStartDate.HasValue)
                                              return string.Empty;
                                          else
                                              return "From date is missing.";
                                      });
            // Compares only the Date parts, so times are ignored: a start of 18:00 and an end of
            // 09:00 on the same day pass, while a start one day after the end fails. With no start
            // date, any end date passes the range check.
            base.AddPropertyValidation(() =>
                                      InvEndDate,
                                      () =>
                                      {
                                          // A missing end date is reported before the range test,
                                          // which also guards the InvEndDate.Value read below.
                                          if (!InvEndDate.HasValue)
                                              return "To date is missing.";
                                          else if (InvStartDate.HasValue && InvStartDate.Value.Date > InvEndDate.Value.Date)
                                              return "To date should be greater than or equal to From date";
                                          else
                                              return string.Empty;
                                      });
        }
        #endregion
    }
}
