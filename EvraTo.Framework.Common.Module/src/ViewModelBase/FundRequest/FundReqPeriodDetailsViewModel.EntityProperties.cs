using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// View Model class of the FundReqPeriodDetails entity.
    /// </summary>
    public partial class FundReqPeriodDetailsViewModel : BaseEntityWrapper<FundReqPeriodDetails>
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

        #endregion
        #region Fields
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
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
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
            : base(new FundReqPeriodDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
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
