/*
 * Exposes a PayscaleWageDetails entity to bindings as a view model over the base entity wrapper.
 * Each stored property forwards to the entity, writes and marks the wrapper dirty only when the
 * value changes, and notifies listeners whenever an entity is present. Value-type properties fall
 * back to 0, false or the default date when there is no entity. IsWageScaleExpired is derived from
 * three of those properties: the header description, WageScaleEndDate and IsWagescaleHeaderActive.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource.Message;
using Telerik.Windows.Controls.Input;
using EvraTo.Contracts.Enums;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Unlike the other wrappers shown, this class has no constructor of its own. Whatever creates
    /// it must go through a base constructor and supply the entity.
    /// </summary>
    public class PayscaleWageDetailsViewModel : BaseEntityWrapper<PayscaleWageDetails>
    {       
        #region Properties
        /// <summary>
        /// Pattern shared by every stored property here. If Entity is null the setter is ignored.
        /// Otherwise the entity is written, and AddConditionalIsDirty called, only when static
        /// Equals sees a difference. The notification is raised even when nothing changed.
        /// </summary>
        public string PayscaleWageId
        {
            get => Entity?.PayscaleWageId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleWageId, value))
                    {
                        Entity.PayscaleWageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleWageId);
                }
            }
        }
        public string WageScaleHeaderDescription
        {
            get => Entity?.WageScaleHeaderDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageScaleHeaderDescription, value))
                    {
                        Entity.WageScaleHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleHeaderDescription);
                }
            }
        }
        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        /// <summary>
        /// Falls back to 0 without an entity. A seniority of 0 and a missing entity therefore read
        /// the same.
        /// </summary>
        public int Seniority
        {
            get => Entity?.Seniority ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Seniority, value))
                    {
                        Entity.Seniority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Seniority);
                }
            }
        }
        /// <summary>
        /// Without an entity this yields default(DateTime), the minimum date, rather than null, so
        /// bindings always get a date.
        /// </summary>
        public DateTime LastUpdatedOn
        {
            get => Entity?.LastUpdatedOn ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastUpdatedOn, value))
                    {
                        Entity.LastUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdatedOn);
                }
            }
        }
        /// <summary>
        /// This and the other bool properties read false when there is no entity. False is what a
        /// missing entity looks like to bindings.
        /// </summary>
        public bool IsRecentWageScale
        {
            get => Entity?.IsRecentWageScale ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRecentWageScale, value))
                    {
                        Entity.IsRecentWageScale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRecentWageScale);
                }
            }
        }
        public bool IsPersonalised
        {
            get => Entity?.IsPersonalised ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPersonalised, value))
                    {
                        Entity.IsPersonalised = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPersonalised);
                }
            }
        }
        /// <summary>
        /// EffectiveFrom and EffectiveTill are stored as given. Nothing here checks that From falls
        /// before Till or that either is set.
        /// </summary>
        public DateTime? EffectiveFrom
        {
            get => Entity?.EffectiveFrom;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EffectiveFrom, value))
                    {
                        Entity.EffectiveFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EffectiveFrom);
                }
            }
        }
        public DateTime? EffectiveTill
        {
            get => Entity?.EffectiveTill;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EffectiveTill, value))
                    {
                        Entity.EffectiveTill = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EffectiveTill);
                }
            }
        }
        public DateTime? WageScaleStartDate
        {
            get => Entity?.WageScaleStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageScaleStartDate, value))
                    {
                        Entity.WageScaleStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleStartDate);
                }
            }
        }
        /// <summary>
        /// Only this end date, not EffectiveTill, is used to decide IsWageScaleExpired.
        /// </summary>
        public DateTime? WageScaleEndDate
        {
            get => Entity?.WageScaleEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageScaleEndDate, value))
                    {
                        Entity.WageScaleEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleEndDate);
                }
            }
        }
        public bool IsActiveWagescale
        {
            get => Entity?.IsActiveWagescale ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActiveWagescale, value))
                    {
                        Entity.IsActiveWagescale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActiveWagescale);
                }
            }
        }
        /// <summary>
        /// An inactive header makes IsWageScaleExpired true whatever the end date is, provided a
        /// header description exists.
        /// </summary>
        public bool IsWagescaleHeaderActive
        {
            get => Entity?.IsWagescaleHeaderActive ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsWagescaleHeaderActive, value))
                    {
                        Entity.IsWagescaleHeaderActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWagescaleHeaderActive);
                }
            }
        }
        /// <summary>
        /// Computed on every read from local time, with no stored state. A blank description always
        /// gives false. Otherwise the result is true if the end date is strictly before now or the
        /// header is inactive. For example, an active header with an end date of today at 00:00
        /// reads as expired for the whole of today. An active header with no end date never
        /// expires. None of the shown setters raises a notification for this property.
        /// </summary>
        public bool IsWageScaleExpired
        {
            get => !string.IsNullOrWhiteSpace(WageScaleHeaderDescription) && ((WageScaleEndDate.HasValue && WageScaleEndDate.Value < DateTime.Now) || !IsWagescaleHeaderActive);
        }
        #endregion 
    }
}
