/*
 * Wraps an OperationalChartAccPayScaleMappingResponse entity so its flags and sequence number can
 * be bound and edited. Every property reads from Entity and writes back to it. A setter with no
 * Entity does nothing. A changed value is stored and reported through AddConditionalIsDirty, and
 * PropertyChanged is raised on every assignment that reaches the entity.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OperationalChartAccPayScaleMappingResponseViewModel : BaseEntityWrapper<OperationalChartAccPayScaleMappingResponse>
    {
        #region Properties
        /// <summary>
        /// All four flags are bool?, so the getter returns null both when Entity is missing and
        /// when the flag itself is unset; the two cases cannot be told apart here.
        /// </summary>
        public bool? IsAllRanksMarked
        {
            get { return (this.Entity != null) ? this.Entity.IsAllRanksMarked : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAllRanksMarked, value))
                    {
                        this.Entity.IsAllRanksMarked = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAllRanksMarked);
                }
            }
        }

        /// <summary>
        /// The entity member is spelled IsAllNationlitiesMarked, and the wrapper exposes that same
        /// spelling, so bindings must use it as written.
        /// </summary>
        public bool? IsAllNationlitiesMarked
        {
            get { return (this.Entity != null) ? this.Entity.IsAllNationlitiesMarked : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAllNationlitiesMarked, value))
                    {
                        this.Entity.IsAllNationlitiesMarked = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAllNationlitiesMarked);
                }
            }
        }

        public bool? IsRankCategoryNatMappingActive
        {
            get { return (this.Entity != null) ? this.Entity.IsRankCategoryNatMappingActive : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRankCategoryNatMappingActive, value))
                    {
                        this.Entity.IsRankCategoryNatMappingActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsRankCategoryNatMappingActive);
                }
            }
        }

        /// <summary>
        /// Setting IsMarkedForDelete only changes the flag on the entity and marks the wrapper
        /// dirty; nothing in this setter removes anything.
        /// </summary>
        public bool? IsMarkedForDelete
        {
            get { return (this.Entity != null) ? this.Entity.IsMarkedForDelete : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMarkedForDelete, value))
                    {
                        this.Entity.IsMarkedForDelete = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMarkedForDelete);
                }
            }
        }

        /// <summary>
        /// SequenceNumber is a decimal?, so fractional values such as 1.5 are kept. As with other
        /// decimals, 2.0 assigned over a stored 2 counts as equal and is not written.
        /// </summary>
        public decimal? SequenceNumber
        {
            get { return (this.Entity != null) ? this.Entity.SequenceNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SequenceNumber, value))
                    {
                        this.Entity.SequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SequenceNumber);
                }
            }
        }
        #endregion
    }
}
