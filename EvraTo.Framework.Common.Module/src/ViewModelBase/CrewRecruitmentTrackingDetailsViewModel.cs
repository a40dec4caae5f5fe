/*
 * Exposes one crew recruitment tracking record to the UI by forwarding each property to a wrapped
 * CrewRecruitmentTrackingDetails entity, which the constructor creates and hands to the base
 * wrapper. Every setter follows the same path. It does nothing while Entity is null. Otherwise it
 * compares the new value with the stored one, writes it and calls AddConditionalIsDirty only on a
 * real change, and raises PropertyChanged either way. The start date is normalised before that
 * comparison, so only a calendar day is stored. The validation rules require a start date and a
 * crew id, and make the currency required once a wage is present.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The class declares no fields of its own, so all record state lives in Entity and the base
    /// class.
    /// </summary>
    public class CrewRecruitmentTrackingDetailsViewModel : BaseEntityWrapper<CrewRecruitmentTrackingDetails>
    {
        /// <summary>
        /// Registers three message rules. Each rule returns a message text when invalid and
        /// string.Empty when it passes, and reads the live values through the getters, so it
        /// reflects Entity when evaluated.
        /// </summary>
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => RecruitmentStartDate,
                () =>
                {
                    // A null start date fails. Because the setter truncates to midnight, any
                    // non-null value held here is already a bare date.
                    if (!RecruitmentStartDate.HasValue)
                        return "Start date cannot be blank.";
                    else
                        return string.Empty;
                });


            AddPropertyValidation(() => CrewId,
                () =>
                {
                    // Whitespace-only ids count as blank, so a crew id made of spaces fails the
                    // same as null.
                    if (string.IsNullOrWhiteSpace(CrewId))
                        return "Crew name cannot be blank.";
                    else
                        return string.Empty;
                });

            AddPropertyValidation(() => CrewExpectedWageCur,
               () =>
               {
                   // The currency is only required once a wage amount exists. No wage and no
                   // currency passes. A wage of 1500 with a blank currency fails. A wage of 1500
                   // with any non-blank currency passes.
                   if (string.IsNullOrWhiteSpace(CrewExpectedWageCur) && CrewExpectedWage.HasValue)
                       return "Currency cannot be blank.";
                   else
                       return string.Empty;
               });

        }

        /// <summary>
        /// Like every property below, the getter yields null when no Entity is attached, and a set
        /// in that state is silently dropped.
        /// </summary>
        public string RecruitmentTrackingId
        {
            get => Entity?.RecruitmentTrackingId;

            set
            {
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so setting null over null is
                    // treated as no change.
                    if (!object.Equals(Entity.RecruitmentTrackingId, value))
                    {
                        Entity.RecruitmentTrackingId = value;

                        // Called only on an actual change, so reassigning the same value never
                        // marks the wrapper dirty.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so a bound control always re-reads
                    // the stored value.
                    RaisePropertyChanged(() => RecruitmentTrackingId);
                }
            }
        }

        public string CrewId
        {
            get => Entity?.CrewId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string CrewRankId
        {
            get => Entity?.CrewRankId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankId, value))
                    {
                        Entity.CrewRankId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRankId);
                }
            }
        }
        public string CrewServiceId
        {
            get => Entity?.CrewServiceId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceId, value))
                    {
                        Entity.CrewServiceId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }
        public int RecruitmentTrackingStatusId
        {
            // The non-nullable int reports 0 when no Entity is attached, which is
            // indistinguishable here from a stored status of 0.
            get => Entity?.RecruitmentTrackingStatusId ?? 0;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruitmentTrackingStatusId, value))
                    {
                        Entity.RecruitmentTrackingStatusId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentTrackingStatusId);
                }
            }
        }
        /// <summary>
        /// The description is a separate stored field. Setting RecruitmentTrackingStatusId does not
        /// update it, nor the other way round.
        /// </summary>
        public string RecruitmentTrackingStatusDesc
        {
            get => Entity?.RecruitmentTrackingStatusDesc;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruitmentTrackingStatusDesc, value))
                    {
                        Entity.RecruitmentTrackingStatusDesc = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentTrackingStatusDesc);
                }
            }
        }
        public DateTime? StatusUpdatedOn
        {
            get => Entity?.StatusUpdatedOn; 

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusUpdatedOn, value))
                    {
                        Entity.StatusUpdatedOn = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusUpdatedOn);
                }
            }
        }
        public DateTime? RecruitmentStartDate
        {
            get => Entity?.RecruitmentStartDate; 

            set
            {
                if (Entity != null)
                {
                    // Normalisation runs before the equality check. A value that differs from the
                    // stored date only in time of day or Kind therefore counts as unchanged and
                    // does not mark the record dirty.
                    OnRecruitmentStartDateChanging(ref value);

                    if (!object.Equals(Entity.RecruitmentStartDate, value))
                    {
                        Entity.RecruitmentStartDate = value;

                        AddConditionalIsDirty();
                    }

                    // Here that re-read shows the truncated date in the view rather than the
                    // time-bearing value that was set.
                    RaisePropertyChanged(() => RecruitmentStartDate);
                }
            }
        }
        public DateTime? RecruitmentEndDate
        {
            get => Entity?.RecruitmentEndDate; 

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruitmentEndDate, value))
                    {
                        Entity.RecruitmentEndDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentEndDate);
                }
            }
        }
        public string RecruitmentCellId
        {
            get => Entity?.RecruitmentCellId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruitmentCellId, value))
                    {
                        Entity.RecruitmentCellId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentCellId);
                }
            }
        }
        public string RecruitmentCellDesc
        {
            get => Entity?.RecruitmentCellDesc;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruitmentCellDesc, value))
                    {
                        Entity.RecruitmentCellDesc = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentCellDesc);
                }
            }
        }
        public string RecruiterId
        {
            get => Entity?.RecruiterId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruiterId, value))
                    {
                        Entity.RecruiterId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruiterId);
                }
            }
        }
        /// <summary>
        /// Like the cell and status descriptions, the name is stored on its own. Nothing in this
        /// class keeps it in step with RecruiterId.
        /// </summary>
        public string RecruiterName
        {
            get => Entity?.RecruiterName;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruiterName, value))
                    {
                        Entity.RecruiterName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruiterName);
                }
            }
        }
        public string ClientId
        {
            get => Entity?.ClientId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        public string ClientName
        {
            get => Entity?.ClientName;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Setting or clearing the wage decides whether the currency rule can fail.
        /// </summary>
        public decimal? CrewExpectedWage
        {
            get => Entity?.CrewExpectedWage; 

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewExpectedWage, value))
                    {
                        Entity.CrewExpectedWage = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewExpectedWage);
                }
            }
        }

        /// <summary>
        /// Null, empty and whitespace-only values all count as missing for the currency rule.
        /// </summary>
        public string CrewExpectedWageCur
        {
            get => Entity?.CrewExpectedWageCur;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewExpectedWageCur, value))
                    {
                        Entity.CrewExpectedWageCur = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewExpectedWageCur);
                }
            }
        }

        #region Constructors
        /// <summary>
        /// Starts from a fresh, empty CrewRecruitmentTrackingDetails, so getters return default
        /// values until properties are set. isStartMarkingDirty is forwarded unchanged, while the
        /// other base flags are fixed.
        /// </summary>
        public CrewRecruitmentTrackingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewRecruitmentTrackingDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has attached the new entity.
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reduces a start date to a calendar day of unspecified kind. It writes through the ref
        /// parameter, so the setter compares and stores the adjusted value.
        /// </summary>
        private void OnRecruitmentStartDateChanging(ref DateTime? value)
        {
            // SpecifyKind relabels without converting. A UTC value at 23:30 keeps 23:30, so the
            // day kept is the day in the value's own clock, not the local day.
            if (value.HasValue)
                if (value.Value.Kind != DateTimeKind.Unspecified)
                    value = DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified);

            if (value.HasValue)
            {
                // Strips the time: 14:30 on a given day becomes 00:00 of that same day. A value
                // already at midnight is left as is.
                if (value.Value != value.Value.Date)
                    value = value.Value.Date;
            }

        }


        #endregion

    }
}
