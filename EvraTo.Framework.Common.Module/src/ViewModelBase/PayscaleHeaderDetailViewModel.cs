/*
 * Exposes one pay scale header record for binding, and each property maps one-to-one onto the
 * wrapped entity. Reads return the type's default while no entity is attached, and writes are
 * ignored then. A write copies the value and marks the wrapper dirty only when it differs from the
 * stored value, then raises a change notification regardless.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace  EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No constructor is declared here, so instances are built through the base class's
    /// parameterless constructor.
    /// </summary>
    public class PayscaleHeaderDetailViewModel : BaseEntityWrapper<PayscaleHeaderDetail>
    {
        public string PayScaleHeaderId
        {
            get
            {
                // Returns null rather than throwing when no entity is attached.
                return this.Entity != null ? this.Entity.PayScaleHeaderId : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // String comparison is by content and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.PayScaleHeaderId, value))
                    {
                        this.Entity.PayScaleHeaderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayScaleHeaderId);
                }
            }
        }

        public string PayScaleHeaderCode
        {
            get
            {
                return this.Entity != null ? this.Entity.PayScaleHeaderCode : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayScaleHeaderCode, value))
                    {
                        this.Entity.PayScaleHeaderCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayScaleHeaderCode);
                }
            }
        }

        public string CurrencyCode
        {
            get
            {
                return this.Entity != null ? this.Entity.CurrencyCode : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyCode, value))
                    {
                        this.Entity.CurrencyCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CurrencyCode);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                // Null both when no entity is attached and when the entity's start date is unset.
                return this.Entity != null ? this.Entity.StartDate : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Equal dates compare equal, so picking the same date again raises the
                    // notification without marking the wrapper dirty.
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return this.Entity != null ? this.Entity.EndDate : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string Agreement
        {
            get
            {
                return this.Entity != null ? this.Entity.Agreement : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Agreement, value))
                    {
                        this.Entity.Agreement = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Agreement);
                }
            }
        }

        public bool IsWageExistsForPayscaleHeader
        {
            get
            {
                // Plain bool, so a missing entity reads as false, the same as an entity that
                // stores false.
                return this.Entity != null ? this.Entity.IsWageExistsForPayscaleHeader : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsWageExistsForPayscaleHeader, value))
                    {
                        this.Entity.IsWageExistsForPayscaleHeader = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsWageExistsForPayscaleHeader);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // Unlike the bool? IsActive on the template view model, this one is never null,
                // and a wrapper without an entity reads as inactive.
                return this.Entity != null ? this.Entity.IsActive : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string PayscaleHeaderVesselMapId
        {
            get
            {
                return this.Entity != null ? this.Entity.PayscaleHeaderVesselMapId : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayscaleHeaderVesselMapId, value))
                    {
                        this.Entity.PayscaleHeaderVesselMapId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayscaleHeaderVesselMapId);
                }
            }
        }

        public string PCMId
        {
            get
            {
                return this.Entity != null ? this.Entity.PCMId : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PCMId, value))
                    {
                        this.Entity.PCMId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PCMId);
                }
            }
        }

        public bool IsCBAAvailable
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCBAAvailable : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCBAAvailable, value))
                    {
                        this.Entity.IsCBAAvailable = value;

                        this.AddConditionalIsDirty();
                    }

                    // Raised outside the change check, so listeners hear about every assignment
                    // while an entity is attached, including ones that change nothing.
                    this.RaisePropertyChanged(() => IsCBAAvailable);
                }
            }
        }
    }
}
