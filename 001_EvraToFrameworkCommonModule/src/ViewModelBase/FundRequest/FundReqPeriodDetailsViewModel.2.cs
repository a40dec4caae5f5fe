using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// View Model class of the FundReqPeriodDetails entity.
    /// </summary>
    public class FundReqPeriodDetailsViewModel : BaseEntityWrapper<FundReqPeriodDetails>
    {
        #region Code Generated Properties
        /// <summary>
        /// Property representing the FleetId entity property
        /// </summary>
        public string FleetId
        {
            // Every entity-backed property here follows one rule: with no entity it reads null (or
            // false), and writes are dropped without notification.
            get { return this.Entity != null ? this.Entity.FleetId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare ordinally and case-sensitively, so changing only the letter
                    // case marks the record dirty.
                    if (!object.Equals(this.Entity.FleetId, value))
                    {
                        this.Entity.FleetId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every assignment, including repeats of the current value. Only a
                    // real change marks the record dirty.
                    this.RaisePropertyChanged(() => FleetId);
                }
            }
        }


        /// <summary>
        /// Property representing the FundReqId entity property
        /// </summary>
        public string FundReqId
        {
            get { return this.Entity != null ? this.Entity.FundReqId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FundReqId, value))
                    {
                        this.Entity.FundReqId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FundReqId);
                }
            }
        }


        /// <summary>
        /// Property representing the FrdStartDate entity property
        /// </summary>
        public DateTime? FrdStartDate
        {
            get { return this.Entity != null ? this.Entity.FrdStartDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Start and end are set independently, and each marks the record dirty on its
                    // own change.
                    if (!object.Equals(this.Entity.FrdStartDate, value))
                    {
                        this.Entity.FrdStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FrdStartDate);
                }
            }
        }


        /// <summary>
        /// Property representing the FrdEndDate entity property
        /// </summary>
        public DateTime? FrdEndDate
        {
            get { return this.Entity != null ? this.Entity.FrdEndDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Time of day is part of the comparison, so an end date differing only in its
                    // time marks the record dirty.
                    if (!object.Equals(this.Entity.FrdEndDate, value))
                    {
                        this.Entity.FrdEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FrdEndDate);
                }
            }
        }


        /// <summary>
        /// Property representing the StausId entity property
        /// </summary>
        public string StausId
        {
            get { return this.Entity != null ? this.Entity.StausId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // StausId, StausShortCode and StausIdDesc are set separately. Changing one
                    // leaves the other two as they were.
                    if (!object.Equals(this.Entity.StausId, value))
                    {
                        this.Entity.StausId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StausId);
                }
            }
        }


        /// <summary>
        /// Property representing the StausShortCode entity property
        /// </summary>
        public string StausShortCode
        {
            get { return this.Entity != null ? this.Entity.StausShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StausShortCode, value))
                    {
                        this.Entity.StausShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StausShortCode);
                }
            }
        }


        /// <summary>
        /// Property representing the StausIdDesc entity property
        /// </summary>
        public string StausIdDesc
        {
            get { return this.Entity != null ? this.Entity.StausIdDesc : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StausIdDesc, value))
                    {
                        this.Entity.StausIdDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StausIdDesc);
                }
            }
        }


        /// <summary>
        /// Property representing the CurId entity property
        /// </summary>
        public string CurId
        {
            get { return this.Entity != null ? this.Entity.CurId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CurId);
                }
            }
        }


        /// <summary>
        /// Property representing the RecPercent entity property
        /// </summary>
        public decimal? RecPercent
        {
            get { return this.Entity != null ? this.Entity.RecPercent : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores trailing zeros, so 12.5 replacing 12.50 counts as
                    // no change and does not mark the record dirty.
                    if (!object.Equals(this.Entity.RecPercent, value))
                    {
                        this.Entity.RecPercent = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RecPercent);
                }
            }
        }


        /// <summary>
        /// Property representing the FrdRefNumber entity property
        /// </summary>
        public string FrdRefNumber
        {
            get { return this.Entity != null ? this.Entity.FrdRefNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FrdRefNumber, value))
                    {
                        this.Entity.FrdRefNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FrdRefNumber);
                }
            }
        }


        /// <summary>
        /// Property representing the FrdGeneratedOn entity property
        /// </summary>
        public DateTime? FrdGeneratedOn
        {
            get { return this.Entity != null ? this.Entity.FrdGeneratedOn : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FrdGeneratedOn, value))
                    {
                        this.Entity.FrdGeneratedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FrdGeneratedOn);
                }
            }
        }


        /// <summary>
        /// Property representing the Frd_IsNOI entity property
        /// </summary>
        public bool Frd_IsNOI
        {
            // Without an entity this reads false, so a bound check box shows unchecked and
            // toggling it has no effect.
            get { return this.Entity != null ? this.Entity.Frd_IsNOI : false; }
            set
            {
                if (this.Entity != null)
                {
                    // The bool is boxed for object.Equals, which still compares by value, so
                    // re-setting the same flag does not mark the record dirty.
                    if (!object.Equals(this.Entity.Frd_IsNOI, value))
                    {
                        this.Entity.Frd_IsNOI = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Frd_IsNOI);
                }
            }
        }


        /// <summary>
        /// Property representing the OwnersAsAtDate entity property
        /// </summary>
        public DateTime? OwnersAsAtDate
        {
            get { return this.Entity != null ? this.Entity.OwnersAsAtDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    // As-at dates compare including time of day, so only an identical value leaves
                    // the record clean.
                    if (!object.Equals(this.Entity.OwnersAsAtDate, value))
                    {
                        this.Entity.OwnersAsAtDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OwnersAsAtDate);
                }
            }
        }


        /// <summary>
        /// Property representing the IntervesselAsAtDate entity property
        /// </summary>
        public DateTime? IntervesselAsAtDate
        {
            get { return this.Entity != null ? this.Entity.IntervesselAsAtDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IntervesselAsAtDate, value))
                    {
                        this.Entity.IntervesselAsAtDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IntervesselAsAtDate);
                }
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Display-only text kept on the view model. It is not written to the entity and never
        /// marks it dirty.
        /// </summary>
        private string _displayText;
        #endregion

        #region Properties
        public string DisplayText
        {
            get { return _displayText; }
            set { Set(() => DisplayText, ref _displayText, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FundReqPeriodDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">The Model.</param>
        /// <param name="context">The context to pass default view behaviour, view state.</param>
        public FundReqPeriodDetailsViewModel(FundReqPeriodDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FundReqPeriodDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">The datamodel.</param>
        /// <param name="context">The context to pass default view behaviour, view state.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public FundReqPeriodDetailsViewModel(FundReqPeriodDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, markNavigationContextStateOnSave: false, isStartMarkingDirty: isStartMarkingDirty, initialiseChildViewModels: true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FundReqPeriodDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context to pass default view behaviour, view state.</param>
        public FundReqPeriodDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FundReqPeriodDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context to pass default view behaviour, view state.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public FundReqPeriodDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundReqPeriodDetails(), context, markNavigationContextStateOnSave: true, isStartMarkingDirty: isStartMarkingDirty, initialiseChildViewModels: true)
        {
        }

        /// <summary>
        /// Passes no entity to the base constructor. While none is attached, every entity-backed
        /// property reads null or false and ignores assignments.
        /// </summary>
        public FundReqPeriodDetailsViewModel()
        {
        }
        #endregion
    }
}
