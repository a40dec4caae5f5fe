/*
 * Wraps an inventory history reason entity for binding. Each editable property passes through to
 * the wrapped Entity with a null guard, a change check that marks the wrapper dirty only on a real
 * change, and a change notification. Numeric and boolean properties read as 0 or false when no
 * entity is wrapped, while string and date ones read as null. Two read-only properties build
 * display text for the DR and CR accounts by joining each account id with its description when one
 * is present.
 */
using System;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{  
    /// <summary>
    /// This is the wrapper to wrap Inventory History Reason Entity.
    /// </summary>
    public class InventoryHistoryReasonViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.InventoryHistoryReason>
    {
		 /// <summary>
		///  Ihr Id.
        /// </summary>
		public System.String IhrId
		{
			get
			{
				// Yields null when no entity is wrapped; the string properties below follow the
				// same rule.
				return Entity?.IhrId;
			}
			set
			{
				// Assignments are discarded without notification while no entity is wrapped, and
				// the notification below is raised even when the value was unchanged.
				if (Entity != null)
                {
                    if (!object.Equals(Entity.IhrId, value))
                    {
                        Entity.IhrId = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => IhrId);
                }
			}
		}

		 /// <summary>
		///  Company id.
        /// </summary>
		public System.String CoyId
		{
			get
			{
				return Entity?.CoyId;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => CoyId);
                }
			}
		}

		 /// <summary>
		///  Inventory History Reason Code.
        /// </summary>
		public System.String IhrCode
		{
			get
			{
				return Entity?.IhrCode;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.IhrCode, value))
                    {
                        Entity.IhrCode = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => IhrCode);
                }
			}
		}

		 /// <summary>
		///  Inventory History Reason Description.
        /// </summary>
		public System.String IhrDescription
		{
			get
			{
				return Entity?.IhrDescription;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.IhrDescription, value))
                    {
                        Entity.IhrDescription = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => IhrDescription);
                }
			}
		}

		 /// <summary>
		///  IH Attribute.
        /// </summary>
		public System.Int32 IhAttribute
		{
			get
			{
				// Falls back to 0 without an entity, so a bound field cannot distinguish a missing
				// entity from a stored zero.
				return Entity?.IhAttribute ?? 0;
			}
			set
			{
				if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so writing the
                    // current number does not mark the wrapper dirty.
                    if (!object.Equals(Entity.IhAttribute, value))
                    {
                        Entity.IhAttribute = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => IhAttribute);
                }
			}
		}

		 /// <summary>
		///  CR account id.
        /// </summary>
		public System.String CrAccId
		{
			get
			{
				return Entity?.CrAccId;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.CrAccId, value))
                    {
                        Entity.CrAccId = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => CrAccId);
                }
			}
		}

		 /// <summary>
		///  CR account description.
        /// </summary>
		public System.String CrAccDesc
		{
			get
			{
				return Entity?.CrAccDesc;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.CrAccDesc, value))
                    {
                        Entity.CrAccDesc = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => CrAccDesc);
                }
			}
		}

		 /// <summary>
		///  DR account Id.
        /// </summary>
		public System.String DrAccId
		{
			get
			{
				return Entity?.DrAccId;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.DrAccId, value))
                    {
                        Entity.DrAccId = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => DrAccId);
                }
			}
		}

		 /// <summary>
		///  DR account description.
        /// </summary>
		public System.String DrAccDesc
		{
			get
			{
				return Entity?.DrAccDesc;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.DrAccDesc, value))
                    {
                        Entity.DrAccDesc = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => DrAccDesc);
                }
			}
		}

		 /// <summary>
		///  Attribute.
        /// </summary>
		public System.Int32 Attribute
		{
			get
			{
				// Same fallback to 0 as IhAttribute when no entity is wrapped.
				return Entity?.Attribute ?? 0;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => Attribute);
                }
			}
		}

		 /// <summary>
		///  Created by.
        /// </summary>
		public System.String CreatedBy
		{
			get
			{
				return Entity?.CreatedBy;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => CreatedBy);
                }
			}
		}

		 /// <summary>
		///  Created on.
        /// </summary>
		public System.DateTime? CreatedOn
		{
			get
			{
				// Null both when no entity is wrapped and when the entity holds no creation time.
				return Entity?.CreatedOn;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => CreatedOn);
                }
			}
		}

		 /// <summary>
		///  Updated by.
        /// </summary>
		public System.String UpdatedBy
		{
			get
			{
				return Entity?.UpdatedBy;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => UpdatedBy);
                }
			}
		}

		 /// <summary>
		///  Updated on.
        /// </summary>
		public System.DateTime? UpdatedOn
		{
			get
			{
				return Entity?.UpdatedOn;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => UpdatedOn);
                }
			}
		}

        /// <summary>
        ///  Reason code active.
        /// </summary>
        public bool ReasonCodeActive
        {
            get
            {
                // Reads as false when no entity is wrapped, the same as a stored false.
                return Entity?.ReasonCodeActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonCodeActive, value))
                    {
                        Entity.ReasonCodeActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonCodeActive);
                }
            }
        }

        /// <summary>
        ///  Dr account code.
        /// </summary>
        public string DRAccountCode
        {
            // Computed only, with no setter and no backing field; the DrAccId and DrAccDesc
            // setters raise notifications for their own names only, so nothing in this class
            // announces a change to this value.
            get
            {
                // A description that is null, empty or whitespace is left out: id "5000" with
                // "Stock" gives "5000 - Stock", while id "5000" with "  " gives "5000".
                if (!string.IsNullOrWhiteSpace(DrAccDesc))
                {
                    // A null id with a description still yields text, since interpolating null
                    // inserts nothing: " - Stock".
                    return $"{DrAccId} - {DrAccDesc}";
                }
                else
                {
                    // Null when no entity is wrapped, because DrAccId and DrAccDesc both read as
                    // null then.
                    return DrAccId;
                }
            }
        }

        /// <summary>
        ///  CR account code.
        /// </summary>
        public string CRAccountCode
        {
            // Same rules as DRAccountCode, applied to the CR account id and description; the
            // CrAccId and CrAccDesc setters raise no notification for this name.
            get
            {
                if (!string.IsNullOrWhiteSpace(CrAccDesc))
                {
                    // For example id "4100" with "Write-off" gives "4100 - Write-off".
                    return $"{CrAccId} - {CrAccDesc}";
                }
                else
                {
                    // Covers a blank description and the no-entity case, where the result is null.
                    return CrAccId;
                }
            }
        }
    }   
}
