/*
 * Wraps an EFormMaintainerAttributeDetailResponse so its fields can be bound and edited. Each
 * property reads from Entity and falls back to a type default while no entity is attached. On a
 * real change the setter writes the value back and flags the wrapper dirty before notifying. The
 * attribute's value is spread over separate text, bit, numeric and date properties.
 * SetAttributeValueBit changes the bit value directly, outside that dirty tracking.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.DataServices.Shared.Contracts.Common.EFormMaintainer;
    #endregion Using Directives


    /// <summary>
    /// Represents Maintainer Eta Etp Vlk Detail Response Wrapper.
    /// </summary>
    public class EFormMaintainerAttributeDetailResponseViewModel : BaseEntityWrapper<EFormMaintainerAttributeDetailResponse>
    {
        #region Properties

        #region EtaId

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public string EtaId
        {
            // Returns null while no entity is attached; the setter ignores values in that case, so
            // nothing is kept for later.
            get { return this.Entity != null ? this.Entity.EtaId : null; }

            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings ordinally, so
                    // "abc" replacing "ABC" counts as a change and marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.EtaId, value))
                    {
                        this.Entity.EtaId = value;                        
                        // Only a changed value reaches this call; repeated identical assignments
                        // leave the dirty state alone.
                        AddConditionalIsDirty();
                    }

                    // Raised on every assignment while Entity exists, whether or not the value
                    // changed.
                    this.RaisePropertyChanged(() => EtaId);
                }
            }
        }

        #endregion

        #region EtpId

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public string EtpId
        {
            get { return this.Entity != null ? this.Entity.EtpId : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EtpId, value))
                    {
                        this.Entity.EtpId = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EtpId);
                }
            }
        }

        #endregion

        #region VlkIdAttributeType

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public string VlkIdAttributeType
        {
            get { return this.Entity != null ? this.Entity.VlkIdAttributeType : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VlkIdAttributeType, value))
                    {
                        this.Entity.VlkIdAttributeType = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VlkIdAttributeType);
                }
            }
        }

        #endregion

        #region EtaAttributeValueText

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public string EtaAttributeValueText
        {
            get { return this.Entity != null ? this.Entity.EtaAttributeValueText : null; }

            set
            {
                if (this.Entity != null)
                {
                    // The text form of the value is tracked on its own; changing it does not touch
                    // the bit, numeric or date forms.
                    if (!Object.Equals(this.Entity.EtaAttributeValueText, value))
                    {
                        this.Entity.EtaAttributeValueText = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EtaAttributeValueText);
                }
            }
        }

        #endregion

        #region VlkIdAttribute

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public string VlkIdAttribute
        {
            get { return this.Entity != null ? this.Entity.VlkIdAttribute : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VlkIdAttribute, value))
                    {
                        this.Entity.VlkIdAttribute = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VlkIdAttribute);
                }
            }
        }

        #endregion

        #region VlkAttributeName

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public string VlkAttributeName
        {
            get { return this.Entity != null ? this.Entity.VlkAttributeName : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VlkAttributeName, value))
                    {
                        this.Entity.VlkAttributeName = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VlkAttributeName);
                }
            }
        }

        #endregion

        #region VlkAttributeDescription

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public string VlkAttributeDescription
        {
            get { return this.Entity != null ? this.Entity.VlkAttributeDescription : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VlkAttributeDescription, value))
                    {
                        this.Entity.VlkAttributeDescription = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VlkAttributeDescription);
                }
            }
        }

        #endregion

        #region VlkAttributeDataType

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public Int32 VlkAttributeDataType
        {
            // Falls back to 0 without an entity, which a binding cannot tell apart from a stored
            // 0.
            get { return this.Entity != null ? this.Entity.VlkAttributeDataType : 0; }

            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and Object.Equals compares them by value, so setting 3
                    // over a stored 3 only raises the notification.
                    if (!Object.Equals(this.Entity.VlkAttributeDataType, value))
                    {
                        this.Entity.VlkAttributeDataType = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VlkAttributeDataType);
                }
            }
        }

        #endregion

        #region EtaDeleted

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public bool EtaDeleted
        {
            // False without an entity, the same value an entity with the flag unset would give.
            get { return this.Entity != null ? this.Entity.EtaDeleted : false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EtaDeleted, value))
                    {
                        this.Entity.EtaDeleted = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EtaDeleted);
                }
            }
        }

        #endregion

        #region EtaAttributeValueBit

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public bool EtaAttributeValueBit
        {
            // Assigning through this property marks the wrapper dirty on a change, unlike
            // SetAttributeValueBit below.
            get { return this.Entity != null ? this.Entity.EtaAttributeValueBit : false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EtaAttributeValueBit, value))
                    {
                        this.Entity.EtaAttributeValueBit = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EtaAttributeValueBit);
                }
            }
        }

        #endregion

        #region EtaAttributeValueNumeric

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public decimal EtaAttributeValueNumeric
        {
            // Falls back to 0.0m without an entity.
            get { return this.Entity != null ? this.Entity.EtaAttributeValueNumeric : 0.0m; }

            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale, so assigning 1.00m over a stored 1.0m counts
                    // as unchanged: no dirty mark, and the stored 1.0m is kept.
                    if (!Object.Equals(this.Entity.EtaAttributeValueNumeric, value))
                    {
                        this.Entity.EtaAttributeValueNumeric = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EtaAttributeValueNumeric);
                }
            }
        }

        #endregion

        #region VlkSortOrder

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public Int32 VlkSortOrder
        {
            // Defaults to 0 while no entity is attached.
            get { return this.Entity != null ? this.Entity.VlkSortOrder : 0; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VlkSortOrder, value))
                    {
                        this.Entity.VlkSortOrder = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VlkSortOrder);
                }
            }
        }

        #endregion

        #region EtaAttributeValueDate

        /// <summary> 
        /// Gets / sets a custom property. 
        /// </summary> 
        public DateTime? EtaAttributeValueDate
        {
            // Null both when no entity is attached and when the entity holds no date.
            get { return this.Entity != null ? this.Entity.EtaAttributeValueDate : default(DateTime?); }

            set
            {
                if (this.Entity != null)
                {
                    // Two nulls are equal here, so clearing an already empty date does not mark
                    // the wrapper dirty.
                    if (!Object.Equals(this.Entity.EtaAttributeValueDate, value))
                    {
                        this.Entity.EtaAttributeValueDate = value;                        
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EtaAttributeValueDate);
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Writes the bit straight to Entity and notifies without the equality check or
        /// AddConditionalIsDirty, so the dirty state stays as it was. Entity must be non-null:
        /// unlike the property setter there is no guard, so a null Entity throws a
        /// NullReferenceException.
        /// </summary>
        public void SetAttributeValueBit(bool value)
        {
            this.Entity.EtaAttributeValueBit = value;
            // Raised even when the value is the same, so bound controls also refresh on this path.
            this.RaisePropertyChanged(() => EtaAttributeValueBit);
        }
    }
}
