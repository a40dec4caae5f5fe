/*
 * Wraps a VesselTrainingMatrixHeaderDetail entity for binding. Its properties read through to
 * Entity, and on a real change they write back, conditionally mark dirty and notify. Reads without
 * an entity give null, false, or null for the nullable notification counts, and writes without one
 * are dropped. CreateValidationRules registers one rule requiring MatrixHeaderName to contain a
 * non-whitespace character.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
    using EvraTo.Contracts;

    /// <summary>
    /// Keeps no fields of its own; all state lives in the wrapped entity.
    /// </summary>
    public class VesselTrainingMatrixHeaderDetailViewModel : BaseEntityWrapper<VesselTrainingMatrixHeaderDetail>
    {
        #region Constructors

       

        #endregion

        #region Backup Fields


        #endregion

        #region Properties

        /// <summary>
        /// Header id as a string; null and empty string are distinct to the equality check, so
        /// switching between them marks dirty.
        /// </summary>
        public string MatrixHeaderId
        {
            get { return Entity != null ? Entity.MatrixHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MatrixHeaderId, value))
                    {
                        Entity.MatrixHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MatrixHeaderId);
                }
            }
        }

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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// The property checked by CreateValidationRules; the setter itself accepts any value,
        /// including blank, and leaves blank names to the validation rule.
        /// </summary>
        public string MatrixHeaderName

        {
            get { return Entity != null ? Entity.MatrixHeaderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MatrixHeaderName, value))
                    {
                        Entity.MatrixHeaderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MatrixHeaderName);
                }
            }
        }

        public string MatrixHeaderDescription
        {
            get { return Entity != null ? Entity.MatrixHeaderDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MatrixHeaderDescription, value))
                    {
                        Entity.MatrixHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MatrixHeaderDescription);
                }
            }
        }

        public string MatrixHeaderNotes
        {
            get { return Entity != null ? Entity.MatrixHeaderNotes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MatrixHeaderNotes, value))
                    {
                        Entity.MatrixHeaderNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MatrixHeaderNotes);
                }
            }
        }


        /// <summary>
        /// Plain bool: a missing entity reads as false, the same as a stored false.
        /// </summary>
        public bool IsOver500GT
        {
            get { return Entity != null ? Entity.IsOver500GT : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOver500GT, value))
                    {
                        Entity.IsOver500GT = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOver500GT);
                }
            }
        }

     

   

        /// <summary>
        /// Nullable int: null when unset or when there is no entity, while 0 is a distinct stored
        /// value.
        /// </summary>
        public int? LMSNotification1
        {
            get { return Entity != null ? Entity.LMSNotification1 : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LMSNotification1, value))
                    {
                        Entity.LMSNotification1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LMSNotification1);
                }
            }
        }

        /// <summary>
        /// Independent of LMSNotification1; neither setter reads or changes the other.
        /// </summary>
        public int? LMSNotification2
        {
            get { return Entity != null ? Entity.LMSNotification2 : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LMSNotification2, value))
                    {
                        Entity.LMSNotification2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LMSNotification2);
                }
            }
        }

        #endregion

        #region Command Methods
       #endregion

        #region Other Methods

        private void CreateValidationRules()
        {
            // The rule is a lambda that reads MatrixHeaderName each time it is evaluated, so it
            // checks the current value rather than the value at registration.
            AddPropertyValidation(() => this.MatrixHeaderName, () =>
            {
                var returnMessage = string.Empty;
                // IsNullOrWhiteSpace rejects null, "" and "   "; a name such as " A " passes
                // because it has one non-whitespace character.
                if (string.IsNullOrWhiteSpace(this.MatrixHeaderName))
                {
                    returnMessage = "Name cannot be blank.";
                }
                // Returns an empty string when the name is acceptable and the fixed message
                // otherwise.
                return returnMessage;
            });
          }
        #endregion
    }
}
