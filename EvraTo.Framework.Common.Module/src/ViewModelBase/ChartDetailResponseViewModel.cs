/*
 * Wraps a ChartDetailResponse account entry for display and for the IDragData contract. It exposes
 * the entity's code, description, type, currency, parent, level and flags as change-notifying
 * properties that write through to the entity. With no entity, each getter falls back to null,
 * false or the zero value of the enum. A set of read-only display properties is derived from
 * AccountCode, Description, the two enum types and IsInactive. Those derived values are recomputed
 * on every read, but the setters here raise notifications only under their own property names.
 */
using System.Collections.ObjectModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChartDetailResponseViewModel : BaseEntityWrapper<ChartDetailResponse>, IDragData
    {
        ObservableCollection<ChartDetailResponseViewModel> _childSummaryAccounts;

        #region Entity Properties
        public string ChhId
        {
            get { return Entity != null ? Entity.ChhId : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ChhId != value)
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChhId);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.AccountCode != value)
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Description != value)
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// With no entity, the getter returns the enum member whose underlying value is 0, and the
        /// setter does nothing.
        /// </summary>
        public ChartDetailAccountType ChartDetailAccType
        {
            get { return Entity != null ? Entity.ChartDetailAccType : 0; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ChartDetailAccType != value)
                    {
                        Entity.ChartDetailAccType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDetailAccType);
                }
            }
        }

        public ChartDetailCurrencyType CurrencyType
        {
            get { return Entity != null ? Entity.CurrencyType : 0; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CurrencyType != value)
                    {
                        Entity.CurrencyType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyType);
                }
            }
        }

        public string Currency
        {
            get { return Entity != null ? Entity.Currency : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Currency != value)
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// Holds the parent entry as a string, alongside ChdLevel, so tree position comes from the
        /// entity's values rather than from object references in this class.
        /// </summary>
        public string ChdParent
        {
            get { return Entity != null ? Entity.ChdParent : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ChdParent != value)
                    {
                        Entity.ChdParent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChdParent);
                }
            }
        }

        /// <summary>
        /// Nullable, so "no level" stays distinct from level 0.
        /// </summary>
        public int? ChdLevel
        {
            get { return Entity != null ? Entity.ChdLevel : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ChdLevel != value)
                    {
                        Entity.ChdLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChdLevel);
                }
            }
        }

        public string ChartDetailId
        {
            get { return Entity != null ? Entity.ChartDetailId : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ChartDetailId != value)
                    {
                        Entity.ChartDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDetailId);
                }
            }
        }

        /// <summary>
        /// Set and stored like any other entity field. It changes the dirty state when it flips,
        /// even though it is a flag rather than account data.
        /// </summary>
        public bool IsRebuildTreeRequired
        {
            get { return Entity != null ? Entity.IsRebuildTreeRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsRebuildTreeRequired != value)
                    {
                        Entity.IsRebuildTreeRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRebuildTreeRequired);
                }
            }
        }

        public bool IsInactive
        {
            get { return Entity != null ? Entity.IsInactive : false; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsInactive != value)
                    {
                        Entity.IsInactive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsInactive);
                }
            }
        }

        public bool IsChdBudget
        {
            get { return Entity != null ? Entity.IsChdBudget : false; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsChdBudget != value)
                    {
                        Entity.IsChdBudget = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsChdBudget);
                }
            }
        }
        #endregion

        #region Non Entity
        /// <summary>
        /// Combines code and description for display. For example, AccountCode "4000" with
        /// Description "Sales" gives "4000 - Sales". A null, empty or whitespace code gives "" even
        /// if a description exists.
        /// </summary>
        public string SelectedValue
        {
            get { return !string.IsNullOrWhiteSpace(AccountCode) ? AccountCode + " - " + Description : ""; }
        }

        /// <summary>
        /// The text comes from EnumsHelper.GetDescription of the current ChartDetailAccType. With
        /// no entity, it describes the enum's zero value.
        /// </summary>
        public string DetailAccountTypeDescription
        {
            get { return EnumsHelper.GetDescription(ChartDetailAccType); }
        }

        /// <summary>
        /// Same approach as DetailAccountTypeDescription, applied to CurrencyType.
        /// </summary>
        public string CurrencyTypeDescription
        {
            get { return EnumsHelper.GetDescription(CurrencyType); }
        }

        /// <summary>
        /// Red for inactive entries and Green otherwise. It is not refreshed automatically when
        /// IsInactive changes, because that setter notifies only IsInactive.
        /// </summary>
        public KPI StatusColor
        {
            get { return IsInactive ? KPI.Red : KPI.Green; }
        }

        /// <summary>
        /// A one-character code: 'I' when IsInactive is true, 'A' in every other case, including
        /// when there is no entity.
        /// </summary>
        public char Status
        {
            get { return IsInactive ? 'I' : 'A'; }
        }

        public bool ShowStatus
        {
            // True only for inactive entries, so the status marker is shown just for those.
            get { return IsInactive ? true : false; }
        }

        /// <summary>
        /// "Inactive" for inactive entries and an empty string otherwise, so active entries show no
        /// status text.
        /// </summary>
        public string StatusDescription
        {
            get { return IsInactive ? "Inactive" : string.Empty; }
        }

        #endregion
    }
}
