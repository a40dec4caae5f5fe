/*
 * Holds a logbook document request for editing: vessel, ids and a from/to date range, each bound
 * property writing through to the wrapped entity. Every constructor ends by running OnInitialised,
 * which does the base initialisation and then registers two date rules with the base wrapper
 * through AddPropertyValidation. Each rule reads both dates, so a range conflict is reported
 * against whichever field is checked. Only the two dates are validated.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds the date range for a logbook document request; both ends are required and may not
    /// cross.
    /// </summary>
    public class EngineLogbookDocumentRequestViewModel : BaseEntityWrapper<EngineLogbookDocumentRequest>
    {
        #region Properties

        /// <summary>
        /// VesselId, SsmId and EtxId have no rules, so the request can pass validation with them
        /// unset.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string SsmId
        {
            get { return this.Entity == null ? null : this.Entity.SsmId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SsmId, value))
                    {
                        this.Entity.SsmId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SsmId);
                }
            }
        }

        public string EtxId
        {
            get { return this.Entity == null ? null : this.Entity.EtxId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EtxId, value))
                    {
                        this.Entity.EtxId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EtxId);
                }
            }
        }

        /// <summary>
        /// Both date rules read this value: the From rule for blank and range, and the To rule for
        /// range.
        /// </summary>
        public DateTime? FromDate
        {
            get { return this.Entity == null ? null : this.Entity.FromDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return this.Entity == null ? null : this.Entity.ToDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Always starts from an empty request, so both dates begin null and fail validation until
        /// set.
        /// </summary>
        public EngineLogbookDocumentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EngineLogbookDocumentRequest(), context, true, isStartMarkingDirty, true)
        {
            // This runs in the constructor body, after the base constructor has stored the entity,
            // so the rules are added once the wrapped request exists.
            OnInitialised();
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            // Rules are registered only after the base initialisation has finished.
            CreateValidation();
        }

        #endregion

        #region Methods
        /// <summary>
        /// The cross check sits in both rules, so whichever date is edited shows the conflict;
        /// equal dates pass. For example, from 10 March to 9 March fails both rules, while 10 March
        /// to 10 March passes.
        /// </summary>
        private void CreateValidation()
        {
            // The blank check comes first, so an empty From date reports the blank message and
            // never the range message.
            this.AddPropertyValidation(() => this.FromDate, () =>
            {
                if (this.FromDate == null)
                {
                    return $"From date cannot be blank.";
                }

                // The null tests repeat the check above; they keep the comparison from depending
                // on lifted nullable comparison semantics.
                if (this.FromDate != null && this.ToDate != null && this.FromDate > this.ToDate)
                {
                    return "From date cannot be greater than to date.";
                }

                // A null result marks the field as valid.
                return null;
            });

            // When To is null its blank message wins. With From on 10 March and To empty, From
            // passes, because the range check needs both dates.
            this.AddPropertyValidation(() => this.ToDate, () =>
            {
                if (this.ToDate == null)
                {
                    return $"To date cannot be blank.";
                }

                // DateTime comparison includes the time of day. From 10 March 14:00 and To 10
                // March 09:00 fail both rules, though the calendar days match.
                if (this.FromDate != null && this.ToDate != null && this.ToDate < this.FromDate)
                {
                    return "To date cannot be less than from date.";
                }

                // A null result marks the field as valid.
                return null;
            });
        }
        #endregion

        /// <summary>
        /// Starts from an empty request with dirty marking turned on.
        /// </summary>
        public EngineLogbookDocumentRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps the given request with dirty marking turned on.
        /// </summary>
        public EngineLogbookDocumentRequestViewModel(EngineLogbookDocumentRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Differs from the empty-request constructor in the entity it wraps and in the third flag
        /// passed to the base. Dates already set on the entity are checked by the same rules once
        /// OnInitialised runs.
        /// </summary>
        public EngineLogbookDocumentRequestViewModel(EngineLogbookDocumentRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
