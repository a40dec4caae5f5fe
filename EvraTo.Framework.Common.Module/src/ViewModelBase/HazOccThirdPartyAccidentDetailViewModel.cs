/*
 * Wraps a third-party accident detail entity with the same edit-and-save pattern as the passenger
 * view model. Properties read and write through Entity, a value that really changes calls
 * AddConditionalIsDirty, and any write to a non-null Entity raises a notification. ExecuteSave
 * sends the entity to SaveThirdPartyAccidentDetail on the hazardous-occurrence service. Only last
 * name, first name, date of birth and address have validation rules.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for Third Party Accident Detail entity.
    /// </summary>
    public class HazOccThirdPartyAccidentDetailViewModel : BaseEntityWrapper<HazOccThirdPartyAccidentDetail>
    {
        #region Constructor

        /// <summary>
        /// Creates a new, empty HazOccThirdPartyAccidentDetail and passes true as the base's third
        /// argument. The entity-taking constructor passes false there, and isStartMarkingDirty is
        /// forwarded unchanged, defaulting to true.
        /// </summary>
        public HazOccThirdPartyAccidentDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazOccThirdPartyAccidentDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an entity supplied by the caller without a null check. If Entity is null, getters
        /// return null and setters drop writes with no notification.
        /// </summary>
        public HazOccThirdPartyAccidentDetailViewModel(HazOccThirdPartyAccidentDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Returns the service task without awaiting it, so any fault or cancellation appears
        /// wherever the result is awaited. The second argument is always the constant true.
        /// </summary>
        protected override Task<UpdateResponse<HazOccThirdPartyAccidentDetail>> ExecuteSave(HazOccThirdPartyAccidentDetail entity, System.Threading.CancellationToken token)
        {
            return VMService.DataService.VesselHazoccService.SaveThirdPartyAccidentDetail(entity, true, token);
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Registers four rules, each returning an empty string when valid and a message otherwise.
        /// Nationality, passport number and the other fields are optional here. For example,
        /// FirstName " " yields "First name cannot be blank.".
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => LastName, () => string.IsNullOrWhiteSpace(LastName) ? "Last name cannot be blank." : string.Empty);
            AddPropertyValidation(() => FirstName, () => string.IsNullOrWhiteSpace(FirstName) ? "First name cannot be blank." : string.Empty);
            // Checks only that a date is present: null yields the message, and any set date
            // passes.
            AddPropertyValidation(() => DateOfBirth, () => DateOfBirth.HasValue && DateOfBirth.HasValue ? string.Empty : "Date of birth cannot be blank.");
            AddPropertyValidation(() => Address, () => string.IsNullOrWhiteSpace(Address) ? "Address cannot be blank" : string.Empty);
        }

        /// <summary>
        /// Same setter pattern as above. object.Equals decides whether the value changed, so
        /// setting "" over null calls AddConditionalIsDirty, while repeating the current value only
        /// raises the notification.
        /// </summary>
        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }
        public string IdaId
        {
            get => Entity?.IdaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IdaId, value))
                    {
                        Entity.IdaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IdaId);
                }
            }
        }
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string LastName
        {
            get => Entity?.LastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        /// <summary>
        /// A DateTime? comparison treats two nulls as equal and set dates as equal only when their
        /// ticks match.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get => Entity?.DateOfBirth;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }
        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }
        public string PassportNumber
        {
            get => Entity?.PassportNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PassportNumber, value))
                    {
                        Entity.PassportNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassportNumber);
                }
            }
        }
        public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }
        public string BookNumber
        {
            get => Entity?.BookNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BookNumber, value))
                    {
                        Entity.BookNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BookNumber);
                }
            }
        }
        /// <summary>
        /// Free text with no validation. A blank or null injury detail does not stop the record
        /// from passing the registered rules.
        /// </summary>
        public string InjuryDetail
        {
            get => Entity?.InjuryDetail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InjuryDetail, value))
                    {
                        Entity.InjuryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InjuryDetail);
                }
            }
        }
        /// <summary>
        /// Stored like any other field; this class never assigns it itself, so it keeps whatever
        /// value the entity already held until a caller sets it.
        /// </summary>
        public string ParentReportId
        {
            get => Entity?.ParentReportId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }
    }
}
