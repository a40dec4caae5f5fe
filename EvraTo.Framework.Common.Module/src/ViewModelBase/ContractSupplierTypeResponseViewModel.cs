/*
 * Wraps a contract supplier-type record for display and editing. Most properties read through to
 * the entity and, on a real change, write back, mark the wrapper dirty and raise a notification.
 * Three read-only properties instead combine entity values into display text or a plain flag.
 * Every setter ignores the assignment when no entity is attached.
 */
using EvraTo.Contracts.Custom.Vessel;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class ContractSupplierTypeResponseViewModel : BaseEntityWrapper<ContractSupplierTypeResponse>
    {
        #region Properties

        /// <summary>
        /// Tied to both CoyId and OrderNo because the text is built from both values.
        /// </summary>
        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.CoyId))]
        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.OrderNo))]
        public string CoyOrderNo
        {
            // Both parts must be non-blank: CoyId "A1" and OrderNo "7" give "A1-7". If either is
            // null, empty or whitespace, the result is null rather than a half-built string.
            get { return (string.IsNullOrWhiteSpace(CoyId) || string.IsNullOrWhiteSpace(OrderNo)) ? null : CoyId + "-" + OrderNo; }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.ContractLength))]
        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.ContractLengthPeriodName))]
        public string ContractLengthPriod
        {
            get
            {
                // Needs both a length and a non-blank period name: 12 and "Months" give "12
                // Months". A missing length or a blank name gives null.
                return (ContractLength.HasValue && !string.IsNullOrWhiteSpace(ContractLengthPeriodName)) ? ContractLength.ToString() + " " + ContractLengthPeriodName : null;
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.IsAuthorised))]
        public bool Authorised
        {
            get
            {
                // Collapses the nullable flag into a plain bool: only a stored true gives true,
                // while false and null both give false.
                return ((IsAuthorised.HasValue && IsAuthorised == true) ? true : false);
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.StartDate))]
        public DateTime? StartDate
        {
            get { return Entity?.StartDate;}
            set
            {
                // Without an entity the value is dropped and no notification is raised.
                if (Entity != null)
                {
                    // Equals handles nullable values, so null to null counts as no change and
                    // leaves the dirty state alone. The notification below is raised either way.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.EndDate))]
        public DateTime? EndDate
        {
            get { return Entity?.EndDate;}
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.AttachmentCount))]
        public int? AttachmentCount
        {
            get { return Entity?.AttachmentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.ContractLength))]
        public int? ContractLength
        {
            // ContractLengthPriod also reads this value, so changing it alters that text.
            get { return Entity?.ContractLength; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.IsRollingPoRequired))]
        public bool? IsRollingPoRequired
        {
            get { return Entity?.IsRollingPoRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRollingPoRequired, value))
                    {
                        Entity.IsRollingPoRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRollingPoRequired);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.SameAsContractValue))]
        public bool? SameAsContractValue
        {
            get { return Entity?.SameAsContractValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SameAsContractValue, value))
                    {
                        Entity.SameAsContractValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SameAsContractValue);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(ContractSupplierTypeResponse.IsAuthorised))]
        public bool? IsAuthorised
        {
            // Authorised also reads this value and reports false until it holds true.
            get { return Entity?.IsAuthorised; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuthorised, value))
                    {
                        Entity.IsAuthorised = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAuthorised);
                }
            }
        }
        #endregion
    }
}
