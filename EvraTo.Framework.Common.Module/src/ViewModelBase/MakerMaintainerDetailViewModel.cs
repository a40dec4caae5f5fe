/*
 * Exposes a MakerMaintainerDetail record to data binding: each property reads the matching entity
 * member and writes changes back to it. With no entity, the getters fall back to null or zero, and
 * the setters drop the value without notifying. A setter calls AddConditionalIsDirty only when
 * object.Equals finds the value changed, but it calls RaisePropertyChanged on every assignment, so
 * an equal value still refreshes bindings without counting as a change. The four counters are
 * plain integers on the entity; nothing here derives or checks them, and they are stored exactly
 * as given.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructor, so it has only the compiler's parameterless one, which calls the
    /// parameterless BaseEntityWrapper constructor.
    /// </summary>
    public class MakerMaintainerDetailViewModel : BaseEntityWrapper<MakerMaintainerDetail>
    {
        /// <summary>
        /// Holds the entity's CmpId as a string; with no entity the getter returns null and the
        /// setter does nothing at all.
        /// </summary>
        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares two strings by content and treats two nulls as equal,
                    // so assigning null to a null CmpId leaves AddConditionalIsDirty uncalled.
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so it fires even when nothing changed.
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }


        /// <summary>
        /// Spelled ImoNumber here while MakerInformationViewModel uses IMONumber; a binding must
        /// use the exact name on the class it targets.
        /// </summary>
        public string ImoNumber
        {
            get { return Entity != null ? Entity.ImoNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }
        /// <summary>
        /// Unlike MakerInformationViewModel, no validation rule is registered here, so a blank
        /// MakerName is stored without any error.
        /// </summary>
        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }
        /// <summary>
        /// Stored and compared as a plain string; no code here ties it to CountryName, so the two
        /// can hold values that do not match.
        /// </summary>
        public string CntId
        {
            get { return Entity != null ? Entity.CntId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }

        public string CountryName
        {
            get { return Entity != null ? Entity.CountryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as CmpId: null without an entity, and a notification on each
        /// assignment while one exists.
        /// </summary>
        public string Town
        {
            get { return Entity != null ? Entity.Town : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }
        public string PostalCode
        {
            get { return Entity != null ? Entity.PostalCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }
        public string Address
        {
            get { return Entity != null ? Entity.Address : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }
        /// <summary>
        /// Telephone, Mobile, Email and Fax are independent strings with no format or required
        /// check here.
        /// </summary>
        public string Telephone
        {
            get { return Entity != null ? Entity.Telephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }
        public string Mobile
        {
            get { return Entity != null ? Entity.Mobile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Mobile, value))
                    {
                        Entity.Mobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Mobile);
                }
            }
        }
        public string Email
        {
            get { return Entity != null ? Entity.Email : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }
        public string Fax
        {
            get { return Entity != null ? Entity.Fax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fax);
                }
            }
        }
        /// <summary>
        /// Unlike MakerInformationViewModel.IsActive, this is a bool?, so null comes back both when
        /// there is no entity and when the entity's own value is null, and a view cannot tell the
        /// two apart.
        /// </summary>
        public bool? IsActive
        {
            get { return Entity == null ? default(bool?) : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both nullable values: null against null is equal, while
                    // true against null is a change, so clearing the flag to null calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Returns 0 when there is no entity, which looks the same as an entity with zero usages.
        /// </summary>
        public int UsageCount
        {
            get { return Entity != null ? Entity.UsageCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // The ints are boxed and compared by value: setting 3 over 3 skips
                    // AddConditionalIsDirty, while setting 4 over 3 calls it.
                    if (!object.Equals(Entity.UsageCount, value))
                    {
                        Entity.UsageCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsageCount);
                }
            }
        }
        /// <summary>
        /// Same zero fallback and change rule as UsageCount; any int, including a negative one, is
        /// stored as given.
        /// </summary>
        public int MappedModelCount
        {
            get { return Entity != null ? Entity.MappedModelCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedModelCount, value))
                    {
                        Entity.MappedModelCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedModelCount);
                }
            }
        }
        /// <summary>
        /// Another independent counter; changing it does not touch MappedModelCount or
        /// MappedSupplierCount.
        /// </summary>
        public int MappedDesignerCount
        {
            get { return Entity != null ? Entity.MappedDesignerCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedDesignerCount, value))
                    {
                        Entity.MappedDesignerCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedDesignerCount);
                }
            }
        }
        /// <summary>
        /// Last of the counters, handled exactly like UsageCount, with a notification on each
        /// assignment while an entity exists.
        /// </summary>
        public int MappedSupplierCount
        {
            get { return Entity != null ? Entity.MappedSupplierCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedSupplierCount, value))
                    {
                        Entity.MappedSupplierCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedSupplierCount);
                }
            }
        }
    }
}
