/*
 * Wraps a CatalogueComponentDetails entity for data binding and declares the IDragData interface.
 * Each property reads from the entity, or returns null (false for IsActive) when there is no
 * entity. Each setter writes to the entity and marks the wrapper dirty only when object.Equals
 * reports a difference. It then raises change notification whenever an entity exists, even when
 * nothing changed. If no entity is present, assignments are ignored silently.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CatalogueComponentDetailsViewModel : BaseEntityWrapper<CatalogueComponentDetails>, IDragData
    {
        #region Field(s)
        #endregion

        #region Property(s)

        #region Component Property(s)

        /// <summary>
        /// The catalogue link is stored as a plain string. No lookup or validation runs on
        /// assignment, so any value, including null or empty, is accepted and marks the wrapper
        /// dirty if it differs.
        /// </summary>
        public string CatalogueId
        {
            get { return Entity != null ? Entity.CatalogueId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueId, value))
                    {
                        Entity.CatalogueId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogueId);
                }
            }
        }

        /// <summary>
        /// VesselId and VesselName are independent entity fields. Setting one never updates the
        /// other, so a caller changing the vessel must set both to keep them consistent.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// ComponentName has no mandatory or length rule in this class. An empty string and null
        /// are different to object.Equals, so switching between them counts as a change and marks
        /// the wrapper dirty.
        /// </summary>
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string SerialNumber
        {
            get { return Entity != null ? Entity.SerialNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string Maker
        {
            get { return Entity != null ? Entity.Maker : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
        /// The this qualifier in the notification expression refers to this same Model property.
        /// The raised property name is still "Model".
        /// </summary>
        public string Model
        {
            get { return Entity != null ? Entity.Model : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Model);
                }
            }
        }

        public string ClassCode
        {
            get { return Entity != null ? Entity.ClassCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ClassCode);
                }
            }
        }

        /// <summary>
        /// AlternativeName and AlternativeNumber are separate fields with no cross-check. Either
        /// can be set without the other.
        /// </summary>
        public string AlternativeName
        {
            get { return Entity != null ? Entity.AlternativeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeName, value))
                    {
                        Entity.AlternativeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AlternativeName);
                }
            }
        }

        public string AlternativeNumber
        {
            get { return Entity != null ? Entity.AlternativeNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }

        public string Position
        {
            get { return Entity != null ? Entity.Position : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Position);
                }
            }
        }

        /// <summary>
        /// Without an entity the getter returns false, so a missing entity cannot be told apart
        /// from an inactive component through this property. Setting IsActive while the entity is
        /// null changes nothing and raises no notification.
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


        private string _dragTitle;



        #endregion
        #region Method(s)

        #region Override

        #endregion
        #region Validation


        #endregion
        #endregion
    }
}
