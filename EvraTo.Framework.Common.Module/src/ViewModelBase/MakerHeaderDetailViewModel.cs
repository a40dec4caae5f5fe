/*
 * Wraps a MakerHeaderDetail entity for data binding, exposing maker, country, town, update stamp
 * and active flag as properties that read and write the entity directly. Every setter follows one
 * rule: with no entity it does nothing; with an entity it raises a change notification, and it
 * calls AddConditionalIsDirty only when the new value differs from the stored one.
 */
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No constructor is declared, so only the implicit parameterless one exists; until the base
    /// class supplies an entity, the getters return null, null dates or false.
    /// </summary>
    public class MakerHeaderDetailViewModel : BaseEntityWrapper<MakerHeaderDetail>
    {
        #region Properties

        /// <summary>
        /// Assigning an equal string re-raises the notification without dirtying the record; with
        /// no entity the set is ignored entirely.
        /// </summary>
        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MakerId);
                }
            }
        }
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
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MakerName);
                }
            }
        }
        /// <summary>
        /// CountryId and CountryName are stored separately, and setting one does not look up or
        /// update the other.
        /// </summary>
        public string CountryId
        {
            get { return Entity != null ? Entity.CountryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CountryId);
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
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CountryName);
                }
            }
        }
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
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Town);
                }
            }
        }
        /// <summary>
        /// Setting UpdatedBy leaves UpdatedOn untouched; each changes only through its own setter.
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        /// <summary>
        /// Nullable, so object.Equals treats two nulls as equal and clearing an already empty date
        /// does not mark the record dirty.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        /// <summary>
        /// Reports false with no entity. object.Equals compares the boxed booleans, so only a real
        /// flip calls AddConditionalIsDirty.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsActive);
                }
            }
        }

        #endregion
    }
}
