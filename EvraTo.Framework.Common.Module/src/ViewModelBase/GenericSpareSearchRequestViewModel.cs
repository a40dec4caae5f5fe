/*
 * Exposes each field of a GenericSpareSearchRequest as a bindable property that reads and writes
 * the Entity held by the BaseEntityWrapper base class. Every property follows the same path. The
 * getter returns the entity's value, or the type's default when no entity is attached. The setter
 * writes through only when an entity exists. A write that changes the stored value calls
 * AddConditionalIsDirty before the change notification, while a write of an equal value skips the
 * dirty step but still raises PropertyChanged. The class keeps no state apart from the entity, so
 * reads always reflect the entity's current values.
 */
using System;

using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own; every property below reads and writes the Entity supplied
    /// through BaseEntityWrapper.
    /// </summary>
    public class GenericSpareSearchRequestViewModel : BaseEntityWrapper<GenericSpareSearchRequest>
    {
        #region Properties     
        public string TopSystemAreaId
        {
            get
            {
                // With no entity attached the getter returns null for this string rather than
                // throwing, so a view can bind before a request object is present.
                return Entity == null ? default(string) : Entity.TopSystemAreaId;
            }
            set
            {
                // A null Entity makes the setter do nothing: the value is discarded and no
                // PropertyChanged is raised, so a bound control keeps showing its previous
                // content.
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings by content, so
                    // writing "ABC" over "ABC", or null over null, leaves the dirty state
                    // untouched.
                    if (!Object.Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        // Dirty marking happens only on a real change, and it runs before
                        // listeners are told about the property.
                        this.AddConditionalIsDirty();
                    }

                    // The notification sits outside the equality check, so it fires on every write
                    // while an entity exists, including writes of an unchanged value; the lambda
                    // form supplies the property name without a string literal.
                    RaisePropertyChanged(() => this.TopSystemAreaId);
                }
            }
        } 
        public string PgrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        } 
        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        } 
        public string PartName
        {
            get
            {
                return Entity == null ? default(string) : Entity.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PartName);
                }
            }
        } 
        public bool IsFullTextSearch
        {
            get
            {
                // This getter spells out false for a missing entity, which is the same value
                // default(bool) would give.
                return Entity == null ? false : Entity.IsFullTextSearch;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFullTextSearch, value))
                    {
                        // The flag is only stored on the request here; nothing in this class reads
                        // it or changes other properties when it flips.
                        Entity.IsFullTextSearch = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsFullTextSearch);
                }
            }
        } 
        public int SpareType
        {
            get
            {
                // A missing entity reads as 0, which a caller cannot tell apart from a request
                // whose SpareType really is 0.
                return Entity == null ? default(int) : Entity.SpareType;
            }
            set
            {
                if (Entity != null)
                {
                    // For int values Object.Equals boxes both sides and compares them by value, so
                    // setting 5 over 5 counts as no change and skips the dirty mark.
                    if (!Object.Equals(Entity.SpareType, value))
                    {
                        Entity.SpareType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SpareType);
                }
            }
        } 
        public string PartTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PartTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    // PartTypeId and PartTypeValue are stored independently; writing one leaves
                    // the other as it was.
                    if (!Object.Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PartTypeId);
                }
            }
        } 
        public string PartTypeValue
        {
            get
            {
                return Entity == null ? default(string) : Entity.PartTypeValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartTypeValue, value))
                    {
                        Entity.PartTypeValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PartTypeValue);
                }
            }
        } 
        public string MakerReferenceNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        } 
        public string DrawingPosition
        {
            get
            {
                return Entity == null ? default(string) : Entity.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        } 
        public string PlateSheetNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        } 
        /// <summary>
        /// Typed as int rather than bool, so the setter stores any integer on the entity without a
        /// range check; IsDangerousGoods, TechnicalCritical, OperationalCritical, Critical and
        /// SpareSource below behave the same way.
        /// </summary>
        public int IsCertificateRequired
        {
            get
            {
                return Entity == null ? default(int) : Entity.IsCertificateRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCertificateRequired);
                }
            }
        } 
        public int IsDangerousGoods
        {
            get
            {
                return Entity == null ? default(int) : Entity.IsDangerousGoods;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDangerousGoods);
                }
            }
        } 
        public int TechnicalCritical
        {
            get
            {
                return Entity == null ? default(int) : Entity.TechnicalCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalCritical, value))
                    {
                        Entity.TechnicalCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TechnicalCritical);
                }
            }
        } 
        public int OperationalCritical
        {
            get
            {
                return Entity == null ? default(int) : Entity.OperationalCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OperationalCritical, value))
                    {
                        Entity.OperationalCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OperationalCritical);
                }
            }
        } 
        /// <summary>
        /// Critical is kept separately from TechnicalCritical and OperationalCritical; this wrapper
        /// neither derives it from them nor keeps the three in step.
        /// </summary>
        public int Critical
        {
            get
            {
                return Entity == null ? default(int) : Entity.Critical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Critical, value))
                    {
                        Entity.Critical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Critical);
                }
            }
        } 
        public int SpareSource
        {
            get
            {
                return Entity == null ? default(int) : Entity.SpareSource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpareSource, value))
                    {
                        Entity.SpareSource = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SpareSource);
                }
            }
        } 
        #endregion

    }
}
