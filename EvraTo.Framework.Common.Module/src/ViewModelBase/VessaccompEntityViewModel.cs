/*
 * Wraps a VessaccompEntity for binding: each property reads from the wrapped Entity, returning a
 * default when none is set, and writes back only when the value differs, then calls
 * AddConditionalIsDirty and raises a change notification. The short-code members add one
 * validation rule on VccShortCode that reads CanUserUpdateDetails and IsVccShortCodeDuplicate.
 * CheckShortCodeExist fills IsVccShortCodeDuplicate from the accounts service, so it must run
 * before the rule can report a duplicate. CreateValidations and RemoveValidations are paired
 * through the _hasValidations flag.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VessaccompEntityViewModel : BaseEntityWrapper<VessaccompEntity>
    {
        /// <summary>
        /// Each id and date property below has the same shape: the getter falls back to a default
        /// when no entity is wrapped, and the setter does nothing in that case, raising no
        /// notification.
        /// </summary>
        public Guid Rowguid
        {
            // With no entity this yields Guid.Empty, which looks the same as an entity holding an
            // empty id.
            get { return Entity == null ? new Guid() : Entity.Rowguid; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed values, so assigning the same Guid skips
                    // AddConditionalIsDirty, while the notification below still fires either way.
                    if (!Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }
        public DateTime? VccMgmtEnd
        {
            // A missing entity reads as null, the same as an unset date on an existing entity.
            get { return Entity == null ? new DateTime?() : Entity.VccMgmtEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccMgmtEnd, value))
                    {
                        Entity.VccMgmtEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccMgmtEnd);
                }
            }
        }
        public DateTime? VccMgmtStart
        {
            get { return Entity == null ? new DateTime?() : Entity.VccMgmtStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccMgmtStart, value))
                    {
                        Entity.VccMgmtStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccMgmtStart);
                }
            }
        }
        public DateTime? VccRunMgmtEnd
        {
            get { return Entity == null ? new DateTime?() : Entity.VccRunMgmtEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccRunMgmtEnd, value))
                    {
                        Entity.VccRunMgmtEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccRunMgmtEnd);
                }
            }
        }
        public DateTime? VccRunMgmtStart
        {
            get { return Entity == null ? new DateTime?() : Entity.VccRunMgmtStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccRunMgmtStart, value))
                    {
                        Entity.VccRunMgmtStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccRunMgmtStart);
                }
            }
        }
        public DateTime? VccSummerBudgetEnd
        {
            get { return Entity == null ? new DateTime?() : Entity.VccSummerBudgetEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccSummerBudgetEnd, value))
                    {
                        Entity.VccSummerBudgetEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccSummerBudgetEnd);
                }
            }
        }
        public DateTime? VccSummerBudgetStart
        {
            get { return Entity == null ? new DateTime?() : Entity.VccSummerBudgetStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccSummerBudgetStart, value))
                    {
                        Entity.VccSummerBudgetStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccSummerBudgetStart);
                }
            }
        }
        public DateTime? VccSummerSeasonEnd
        {
            get { return Entity == null ? new DateTime?() : Entity.VccSummerSeasonEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccSummerSeasonEnd, value))
                    {
                        Entity.VccSummerSeasonEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccSummerSeasonEnd);
                }
            }
        }
        public DateTime? VccSummerSeasonStart
        {
            get { return Entity == null ? new DateTime?() : Entity.VccSummerSeasonStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccSummerSeasonStart, value))
                    {
                        Entity.VccSummerSeasonStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccSummerSeasonStart);
                }
            }
        }
        public DateTime VccUpdatedOn
        {
            // Unlike the nullable dates, this reads as DateTime.MinValue (0001-01-01) when no
            // entity is wrapped.
            get { return Entity == null ? new DateTime() : Entity.VccUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccUpdatedOn, value))
                    {
                        Entity.VccUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccUpdatedOn);
                }
            }
        }
        public DateTime? VccWinterBudgetEnd
        {
            get { return Entity == null ? new DateTime?() : Entity.VccWinterBudgetEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccWinterBudgetEnd, value))
                    {
                        Entity.VccWinterBudgetEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccWinterBudgetEnd);
                }
            }
        }
        public DateTime? VccWinterBudgetStart
        {
            get { return Entity == null ? new DateTime?() : Entity.VccWinterBudgetStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccWinterBudgetStart, value))
                    {
                        Entity.VccWinterBudgetStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccWinterBudgetStart);
                }
            }
        }
        public DateTime? VccWinterSeasonEnd
        {
            get { return Entity == null ? new DateTime?() : Entity.VccWinterSeasonEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccWinterSeasonEnd, value))
                    {
                        Entity.VccWinterSeasonEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccWinterSeasonEnd);
                }
            }
        }
        public DateTime? VccWinterSeasonStart
        {
            get { return Entity == null ? new DateTime?() : Entity.VccWinterSeasonStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VccWinterSeasonStart, value))
                    {
                        Entity.VccWinterSeasonStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccWinterSeasonStart);
                }
            }
        }

        /// <summary>
        /// Guards CreateValidations and RemoveValidations so the VccShortCode rule is added at most
        /// once and removed only when present.
        /// </summary>
        bool _hasValidations = false;
        /// <summary>
        /// Read by the blank-code rule; while false, a blank code produces no blank message.
        /// </summary>
        private bool _canUserUpdateDetails = false;
        /// <summary>
        /// Holds the answer from the last completed CheckShortCodeExist lookup.
        /// </summary>
        bool _isVccShortCodeDuplicate;


        /// <summary>
        /// Asks the accounts service whether VccShortCode is already in use and stores the answer
        /// in IsVccShortCodeDuplicate, with busy state added before the call and removed after it.
        /// </summary>
        async Task CheckShortCodeExist()
        {
            // Null or empty codes skip the lookup, so IsVccShortCodeDuplicate keeps whatever the
            // previous check set.
            if (string.IsNullOrEmpty(VccShortCode)) return;
            AddIsBusy();
            // The earlier token is released before a new one is created, so each check runs with
            // its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                IsVccShortCodeDuplicate = await VMService.DataService.AccountsServiceCoreAPI.CheckVesselShortNameExist(VccShortCode, token);
            }
            catch (OperationCanceledException)
            {
                //dont handle this
            }
            finally
            {
                // Placed in finally so AddIsBusy is matched whether the call completes, is
                // cancelled or throws; exceptions other than cancellation still propagate.
                RemoveIsBusy();
            }
        }



        public void CreateValidations()
        {
            if (!_hasValidations)
            {
                // Checks run in order and the first hit wins: blank (only when
                // CanUserUpdateDetails), then duplicate, then shorter than 3 characters. With
                // CanUserUpdateDetails false and no duplicate, an empty string fails the length
                // check (0 < 3), null passes entirely, and "AB" gets the minimum-length message.
                // The lambda reads current values each time it runs.
                AddPropertyValidation(() => VccShortCode, () => CanUserUpdateDetails && string.IsNullOrWhiteSpace(VccShortCode) ? "AUX code cannot be blank." : IsVccShortCodeDuplicate ? "AUX code already exists." : VccShortCode != null && VccShortCode.Length < 3 ? "AUX code should be of minimum 3 characters." : string.Empty);
                _hasValidations = true;
            }
        }
        /// <summary>
        /// Removes the rule only if CreateValidations added it, and resets the flag so it can be
        /// added again.
        /// </summary>
        public void RemoveValidations()
        {
            if (_hasValidations)
            {
                RemovePropertyValidation(() => VccShortCode);
                _hasValidations = false;
            }
        }



        /// <summary>
        /// Raises a notification on every set, even when the value is unchanged.
        /// </summary>
        public bool CanUserUpdateDetails
        {
            get { return _canUserUpdateDetails; }
            set
            {
                _canUserUpdateDetails = value;
                RaisePropertyChanged(() => CanUserUpdateDetails);
            }
        }

        /// <summary>
        /// Set by CheckShortCodeExist from the service answer and read by the validation rule.
        /// </summary>
        public bool IsVccShortCodeDuplicate
        {
            get { return _isVccShortCodeDuplicate; }
            set { Set(() => IsVccShortCodeDuplicate, ref _isVccShortCodeDuplicate, value); }
        }

        public string VccShortCode
        {
            get { return Entity != null ? Entity.VccShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings compares ordinally and is case-sensitive, so a
                    // change in letter case alone calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.VccShortCode, value))
                    {
                        Entity.VccShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VccShortCode);
                }
            }
        }
    }
}
