/*
 * Exposes contract, travel, cost-centre, service sub-status and reliever checklist fields of a
 * wrapped CrewListDetail entity as bindable properties, each passing straight through to the
 * entity member of the same name. Each getter reads through a null-conditional, so while no entity
 * is wrapped every property reads as null. Each setter drops the write when Entity is null;
 * otherwise it stores the value, calls AddConditionalIsDirty only when object.Equals finds a
 * difference, and then raises a change notification whether or not anything changed. None of these
 * properties keep state of their own: the entity is the only store, and no setter reads or writes
 * any other property. The two constructors at the end forward to overloads that take an extra true
 * argument.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Windows.Media.Effects;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Threading;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.DataServices.Shared.Contracts.Crew;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;

    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {
        /// <summary>
        /// Gets or sets the TORVALIX status color code.
        /// </summary>
        public string TorvalixStatusColorCode
        {
            // With no entity wrapped, the null-conditional yields null instead of throwing, so a
            // view bound before the entity is assigned shows an empty value.
            get { return this.Entity?.TorvalixStatusColorCode; }
            set
            {
                // A write made while Entity is null is discarded and raises no notification, so
                // the value is lost rather than held until an entity arrives.
                if (this.Entity != null)
                {
                    // For strings, object.Equals compares text and is case-sensitive: writing
                    // identical text leaves the entity alone and adds no dirty mark, while
                    // changing "red" to "Red" counts as a change.
                    if (!object.Equals(this.Entity.TorvalixStatusColorCode, value))
                    {
                        this.Entity.TorvalixStatusColorCode = value;
                        // This call comes after the assignment, so the entity already holds the
                        // new value when AddConditionalIsDirty runs.
                        this.AddConditionalIsDirty();
                    }

                    // The notification sits outside the equality check, so bindings refresh even
                    // when the value they pushed matched the stored one. Moving it inside the
                    // check would silence those refreshes.
                    this.RaisePropertyChanged(() => this.TorvalixStatusColorCode);
                }
            }
        }
        /// <summary>
        /// Because the value is nullable, object.Equals first compares nulls: two nulls are equal,
        /// and a null against a date is a change.
        /// </summary>
        public DateTime? SVLFrom
        {
            get { return this.Entity?.SVLFrom; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A Utc value and a Local
                    // value with the same ticks therefore count as equal, and a Kind-only change
                    // neither reaches the entity nor marks it dirty.
                    if (!object.Equals(this.Entity.SVLFrom, value))
                    {
                        this.Entity.SVLFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification is raised on whichever thread calls the setter, because
                    // nothing here marshals it to another thread.
                    this.RaisePropertyChanged(() => this.SVLFrom);
                }
            }
        }
        /// <summary>
        /// object.Equals(null, "") is false, so writing an empty string over a never-set value
        /// stores the empty string and marks the entity dirty.
        /// </summary>
        public string ContractType
        {
            get { return this.Entity?.ContractType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractType, value))
                    {
                        // The string reference is stored as given, with no trimming or
                        // normalising.
                        this.Entity.ContractType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractType);
                }
            }
        }
        /// <summary>
        /// Whitespace matters in the comparison: "ABC " and "ABC" differ, so a trailing space from
        /// an edit is stored and marks the entity dirty.
        /// </summary>
        public string ContractCompany
        {
            get { return this.Entity?.ContractCompany; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractCompany, value))
                    {
                        this.Entity.ContractCompany = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractCompany);
                }
            }
        }
        /// <summary>
        /// Because equality compares ticks, two values on the same day with different times of day
        /// are different, and writing either over the other marks the entity dirty.
        /// </summary>
        public DateTime? PmosDate
        {
            get { return this.Entity?.PmosDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PmosDate, value))
                    {
                        this.Entity.PmosDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PmosDate);
                }
            }
        }
        /// <summary>
        /// This setter compares only against its own old value and never looks at PmosDate, so the
        /// two dates can be written in either order and are stored as given.
        /// </summary>
        public DateTime? PmosEndDate
        {
            get { return this.Entity?.PmosEndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PmosEndDate, value))
                    {
                        this.Entity.PmosEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PmosEndDate);
                }
            }
        }


        /// <summary>
        /// Travel ids are compared as text, so "007" and "7" are different values and swapping one
        /// for the other counts as a change.
        /// </summary>
        public string OnboardTravelId
        {
            get { return this.Entity?.OnboardTravelId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelId, value))
                    {
                        this.Entity.OnboardTravelId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelId);
                }
            }
        }
        /// <summary>
        /// Boxed ints compare by value, and 0 is a real value distinct from null: writing 0 over
        /// null marks the entity dirty, and writing 0 over 0 does not.
        /// </summary>
        public int? OnboardTravelStatusId
        {
            get { return this.Entity?.OnboardTravelStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    // The int? is boxed to int or to null before the comparison, so this behaves
                    // like comparing the two nullable values directly.
                    if (!object.Equals(this.Entity.OnboardTravelStatusId, value))
                    {
                        this.Entity.OnboardTravelStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelStatusId);
                }
            }
        }
        /// <summary>
        /// This description is independent of OnboardTravelStatusId: setting the id does not
        /// refresh it, so callers that change the status must also write this property to keep the
        /// two in step.
        /// </summary>
        public string OnboardTravelStatusDesc
        {
            get { return this.Entity?.OnboardTravelStatusDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelStatusDesc, value))
                    {
                        this.Entity.OnboardTravelStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelStatusDesc);
                }
            }
        }

        /// <summary>
        /// The lambda names this property itself, so the notification carries this exact spelling,
        /// which must match the binding path.
        /// </summary>
        public string OnboardTravelStausShortCode
        {
            get { return this.Entity?.OnboardTravelStausShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelStausShortCode, value))
                    {
                        this.Entity.OnboardTravelStausShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelStausShortCode);
                }
            }
        }

        /// <summary>
        /// The colour code is stored as plain text with no parsing, so any string is accepted,
        /// stored and notified unchanged.
        /// </summary>
        public string OnboardTravelStausBgColorCode
        {
            get { return this.Entity?.OnboardTravelStausBgColorCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelStausBgColorCode, value))
                    {
                        this.Entity.OnboardTravelStausBgColorCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelStausBgColorCode);
                }
            }
        }


        /// <summary>
        /// The booking reference is kept as text, and a null reference differs from an empty one in
        /// the equality check.
        /// </summary>
        public string OnboardTravelBookingRefNo
        {
            get { return this.Entity?.OnboardTravelBookingRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelBookingRefNo, value))
                    {
                        this.Entity.OnboardTravelBookingRefNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelBookingRefNo);
                }
            }
        }
        /// <summary>
        /// The provider is held as int?, while its short code, colour and description in the next
        /// properties are separate strings that this setter does not update.
        /// </summary>
        public int? OnboardTravelProvider
        {
            get { return this.Entity?.OnboardTravelProvider; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelProvider, value))
                    {
                        this.Entity.OnboardTravelProvider = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelProvider);
                }
            }
        }
        /// <summary>
        /// The provider short code changes only through this setter, even when
        /// OnboardTravelProvider is written.
        /// </summary>
        public string OnboardTravelProviderShortCode
        {
            get { return this.Entity?.OnboardTravelProviderShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelProviderShortCode, value))
                    {
                        this.Entity.OnboardTravelProviderShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelProviderShortCode);
                }
            }
        }

        /// <summary>
        /// As with the status background colour, this is stored as opaque text.
        /// </summary>
        public string OnboardTravelProviderColorCode
        {
            get { return this.Entity?.OnboardTravelProviderColorCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelProviderColorCode, value))
                    {
                        this.Entity.OnboardTravelProviderColorCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelProviderColorCode);
                }
            }
        }

        /// <summary>
        /// A null and an empty description differ, so the first write of "" over null marks the
        /// entity dirty.
        /// </summary>
        public string OnboardTravelProviderDesc
        {
            get { return this.Entity?.OnboardTravelProviderDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelProviderDesc, value))
                    {
                        this.Entity.OnboardTravelProviderDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelProviderDesc);
                }
            }
        }


        /// <summary>
        /// The reliever travel properties mirror the onboard ones member for member. Each writes
        /// only its own entity field, so a change on one side never copies to the other.
        /// </summary>
        public string RelieverTravelId
        {
            get { return this.Entity?.RelieverTravelId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelId, value))
                    {
                        this.Entity.RelieverTravelId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelId);
                }
            }
        }
        /// <summary>
        /// Nullable int compared by value, as with the onboard status id: 0 over null is a change,
        /// and 5 over 5 is not.
        /// </summary>
        public int? RelieverTravelStatusId
        {
            get { return this.Entity?.RelieverTravelStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelStatusId, value))
                    {
                        this.Entity.RelieverTravelStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelStatusId);
                }
            }
        }
        /// <summary>
        /// Writing RelieverTravelStatusId does not update this description, so the pair can
        /// disagree until both are written.
        /// </summary>
        public string RelieverTravelStatusDesc
        {
            get { return this.Entity?.RelieverTravelStatusDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelStatusDesc, value))
                    {
                        this.Entity.RelieverTravelStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelStatusDesc);
                }
            }
        }

        /// <summary>
        /// The name is bound by the exact spelling in the lambda, the same as the onboard short
        /// code.
        /// </summary>
        public string RelieverTravelStausShortCode
        {
            get { return this.Entity?.RelieverTravelStausShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelStausShortCode, value))
                    {
                        this.Entity.RelieverTravelStausShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelStausShortCode);
                }
            }
        }

        /// <summary>
        /// Any string, including an empty one, is stored as given.
        /// </summary>
        public string RelieverTravelStausBgColorCode
        {
            get { return this.Entity?.RelieverTravelStausBgColorCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelStausBgColorCode, value))
                    {
                        this.Entity.RelieverTravelStausBgColorCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelStausBgColorCode);
                }
            }
        }


        /// <summary>
        /// Onboard and reliever booking references are separate fields, and writing the same text
        /// to both marks the entity dirty twice, once per setter.
        /// </summary>
        public string RelieverTravelBookingRefNo
        {
            get { return this.Entity?.RelieverTravelBookingRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelBookingRefNo, value))
                    {
                        this.Entity.RelieverTravelBookingRefNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelBookingRefNo);
                }
            }
        }
        /// <summary>
        /// Reliever provider id and its descriptive strings are independent members, each with its
        /// own dirty check and notification.
        /// </summary>
        public int? RelieverTravelProvider
        {
            get { return this.Entity?.RelieverTravelProvider; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelProvider, value))
                    {
                        this.Entity.RelieverTravelProvider = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelProvider);
                }
            }
        }
        /// <summary>
        /// When the entity is null, this setter only discards the write; the next reliever
        /// properties behave the same way.
        /// </summary>
        public string RelieverTravelProviderShortCode
        {
            get { return this.Entity?.RelieverTravelProviderShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelProviderShortCode, value))
                    {
                        this.Entity.RelieverTravelProviderShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelProviderShortCode);
                }
            }
        }

        /// <summary>
        /// The text passes through untouched; comparing "#FFF" with "#fff" counts as a change
        /// because the comparison is case-sensitive.
        /// </summary>
        public string RelieverTravelProviderColorCode
        {
            get { return this.Entity?.RelieverTravelProviderColorCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelProviderColorCode, value))
                    {
                        this.Entity.RelieverTravelProviderColorCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelProviderColorCode);
                }
            }
        }

        /// <summary>
        /// Equality is decided by object.Equals on the two strings.
        /// </summary>
        public string RelieverTravelProviderDesc
        {
            get { return this.Entity?.RelieverTravelProviderDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelProviderDesc, value))
                    {
                        this.Entity.RelieverTravelProviderDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelProviderDesc);
                }
            }
        }


        /// <summary>
        /// A bool? has three distinct states: null, false and true. Writing false over null is a
        /// change and marks the entity dirty, even though both may look unchecked.
        /// </summary>
        public bool? IsOnboardCrewHasFlightDetail
        {
            get { return this.Entity?.IsOnboardCrewHasFlightDetail; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOnboardCrewHasFlightDetail, value))
                    {
                        this.Entity.IsOnboardCrewHasFlightDetail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOnboardCrewHasFlightDetail);
                }
            }
        }
        /// <summary>
        /// The reliever flag is separate from the onboard flag, and neither setter reads the other.
        /// </summary>
        public bool? IsRelieverCrewHasFlightDetail
        {
            get { return this.Entity?.IsRelieverCrewHasFlightDetail; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRelieverCrewHasFlightDetail, value))
                    {
                        this.Entity.IsRelieverCrewHasFlightDetail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsRelieverCrewHasFlightDetail);
                }
            }
        }

        /// <summary>
        /// The departure date is not compared with OnboardTravelArrivalDate; each date setter
        /// checks only its own old value.
        /// </summary>
        public DateTime? OnboardTravelDepartureDate
        {
            get { return this.Entity?.OnboardTravelDepartureDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelDepartureDate, value))
                    {
                        this.Entity.OnboardTravelDepartureDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelDepartureDate);
                }
            }
        }
        /// <summary>
        /// Arrival and departure may be written in any order, and an arrival earlier than the
        /// departure is stored as given.
        /// </summary>
        public DateTime? OnboardTravelArrivalDate
        {
            get { return this.Entity?.OnboardTravelArrivalDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelArrivalDate, value))
                    {
                        this.Entity.OnboardTravelArrivalDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelArrivalDate);
                }
            }
        }
        /// <summary>
        /// The origin is compared as exact text, so differences in case or spacing count as edits.
        /// </summary>
        public string OnboardTravelFrom
        {
            get { return this.Entity?.OnboardTravelFrom; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelFrom, value))
                    {
                        this.Entity.OnboardTravelFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelFrom);
                }
            }
        }
        /// <summary>
        /// The destination is stored independently of OnboardTravelFrom, and equal origin and
        /// destination strings are accepted.
        /// </summary>
        public string OnboardTravelTo
        {
            get { return this.Entity?.OnboardTravelTo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardTravelTo, value))
                    {
                        this.Entity.OnboardTravelTo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardTravelTo);
                }
            }
        }

        /// <summary>
        /// Reliever travel dates use tick equality like the onboard dates, so a Kind-only
        /// difference is ignored.
        /// </summary>
        public DateTime? RelieverTravelDepartureDate
        {
            get { return this.Entity?.RelieverTravelDepartureDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelDepartureDate, value))
                    {
                        this.Entity.RelieverTravelDepartureDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelDepartureDate);
                }
            }
        }
        /// <summary>
        /// This date has no dependency on RelieverTravelDepartureDate, so the two can be set in
        /// either order.
        /// </summary>
        public DateTime? RelieverTravelArrivalDate
        {
            get { return this.Entity?.RelieverTravelArrivalDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelArrivalDate, value))
                    {
                        this.Entity.RelieverTravelArrivalDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelArrivalDate);
                }
            }
        }
        /// <summary>
        /// Each write either stores the new text with a dirty mark or leaves the entity untouched,
        /// and a notification follows in both cases.
        /// </summary>
        public string RelieverTravelFrom
        {
            get { return this.Entity?.RelieverTravelFrom; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelFrom, value))
                    {
                        this.Entity.RelieverTravelFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelFrom);
                }
            }
        }
        /// <summary>
        /// The notification is raised after the entity holds the new value, so a handler that reads
        /// this property sees the update.
        /// </summary>
        public string RelieverTravelTo
        {
            get { return this.Entity?.RelieverTravelTo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelTo, value))
                    {
                        this.Entity.RelieverTravelTo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverTravelTo);
                }
            }
        }



        /// <summary>
        /// CostCentre, CostCentreId and CostCentreDesc are three separate entity members. Writing
        /// one does not change the others, so keeping them consistent is up to the caller.
        /// </summary>
        public string CostCentre
        {
            get { return this.Entity?.CostCentre; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CostCentre, value))
                    {
                        this.Entity.CostCentre = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CostCentre);
                }
            }
        }


        /// <summary>
        /// The job code is stored as given, and a null code differs from an empty one.
        /// </summary>
        public string JobCode
        {
            get { return this.Entity?.JobCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JobCode, value))
                    {
                        this.Entity.JobCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobCode);
                }
            }
        }
        /// <summary>
        /// Unlike the travel status ids, this id is a string, so "01" and "1" are different values.
        /// </summary>
        public string ServiceSubStatusId
        {
            get { return this.Entity?.ServiceSubStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceSubStatusId, value))
                    {
                        this.Entity.ServiceSubStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceSubStatusId);
                }
            }
        }
        /// <summary>
        /// Not refreshed when ServiceSubStatusId changes; write both to keep them matching.
        /// </summary>
        public string ServiceSubStatusShortCode
        {
            get { return this.Entity?.ServiceSubStatusShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceSubStatusShortCode, value))
                    {
                        this.Entity.ServiceSubStatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceSubStatusShortCode);
                }
            }
        }

        /// <summary>
        /// With no entity wrapped, this description reads as null even if a value was set earlier,
        /// because that write was discarded.
        /// </summary>
        public string ServiceSubStatusDescription
        {
            get { return this.Entity?.ServiceSubStatusDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceSubStatusDescription, value))
                    {
                        this.Entity.ServiceSubStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceSubStatusDescription);
                }
            }
        }


        /// <summary>
        /// The cost centre id is text, compared case-sensitively against the stored value.
        /// </summary>
        public string CostCentreId
        {
            get { return this.Entity?.CostCentreId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CostCentreId, value))
                    {
                        this.Entity.CostCentreId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CostCentreId);
                }
            }
        }
        /// <summary>
        /// Changing CostCentreId leaves this description as it was.
        /// </summary>
        public string CostCentreDesc
        {
            get { return this.Entity?.CostCentreDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CostCentreDesc, value))
                    {
                        this.Entity.CostCentreDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CostCentreDesc);
                }
            }
        }

        /// <summary>
        /// The onboard and reliever employment types are independent fields with their own dirty
        /// checks.
        /// </summary>
        public string OnboardCrewEmploymentType
        {
            get { return this.Entity?.OnboardCrewEmploymentType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardCrewEmploymentType, value))
                    {
                        this.Entity.OnboardCrewEmploymentType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardCrewEmploymentType);
                }
            }
        }
        /// <summary>
        /// Writing the same text as the stored value adds no dirty mark but still raises a
        /// notification.
        /// </summary>
        public string RelieverCrewEmploymentType
        {
            get { return this.Entity?.RelieverCrewEmploymentType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverCrewEmploymentType, value))
                    {
                        this.Entity.RelieverCrewEmploymentType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverCrewEmploymentType);
                }
            }
        }

        /// <summary>
        /// Equality ignores Kind but includes time of day, so only an identical tick count avoids a
        /// change.
        /// </summary>
        public DateTime? LineUpDate
        {
            get { return this.Entity?.LineUpDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineUpDate, value))
                    {
                        this.Entity.LineUpDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LineUpDate);
                }
            }
        }

        /// <summary>
        /// The reliever checklist id and its status fields are separate members, and none of them
        /// is derived from another.
        /// </summary>
        public string RelieverChecklistId
        {
            get { return this.Entity?.RelieverChecklistId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverChecklistId, value))
                    {
                        this.Entity.RelieverChecklistId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverChecklistId);
                }
            }
        }
        /// <summary>
        /// The checklist status id is a string, unlike the int? travel status ids, so it is
        /// compared as exact text.
        /// </summary>
        public string RelieverChecklistStatusId
        {
            get { return this.Entity?.RelieverChecklistStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverChecklistStatusId, value))
                    {
                        this.Entity.RelieverChecklistStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverChecklistStatusId);
                }
            }
        }


        /// <summary>
        /// Changing RelieverChecklistStatusId does not update this description.
        /// </summary>
        public string RelieverChecklistStatusDesc
        {
            get { return this.Entity?.RelieverChecklistStatusDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverChecklistStatusDesc, value))
                    {
                        this.Entity.RelieverChecklistStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverChecklistStatusDesc);
                }
            }
        }

        /// <summary>
        /// With no entity wrapped, writes to this short code are discarded and read back as null.
        /// </summary>
        public string RelieverChecklistStatusShortCode
        {
            get { return this.Entity?.RelieverChecklistStatusShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverChecklistStatusShortCode, value))
                    {
                        this.Entity.RelieverChecklistStatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverChecklistStatusShortCode);
                }
            }
        }

        /// <summary>
        /// The colour text is passed through without validation and compared as exact,
        /// case-sensitive text.
        /// </summary>
        public string RelieverChecklistStatusColorCode
        {
            get { return this.Entity?.RelieverChecklistStatusColorCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverChecklistStatusColorCode, value))
                    {
                        this.Entity.RelieverChecklistStatusColorCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RelieverChecklistStatusColorCode);
                }
            }
        }

        /// <summary>
        /// Forwards the supplied entity and navigation context, together with a fixed true
        /// argument, to the three-argument constructor.
        /// </summary>
        public CrewListDetailViewModel(CrewListDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Forwards the context and a fixed true argument to the two-argument overload; no entity
        /// is passed, so these properties read as null until one is wrapped.
        /// </summary>
        public CrewListDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }


}
