/*
 * Wraps a MappedMakerComponentDetail record so that its vessel and component fields can be bound.
 * Each property reads from the wrapped Entity and writes only when the value differs, then marks
 * the wrapper dirty through the base class and raises PropertyChanged. The class has no commands,
 * constructors or messaging of its own.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MappedMakerComponentDetailViewModel : BaseEntityWrapper<Contracts.Custom.MakerMaintainer.MappedMakerComponentDetail>
    {
        #region Mapped Maker Detail Properties

        /// <summary>
        /// All properties in this region use the same pattern: a null Entity reads as null, and the
        /// setter ignores the assignment entirely.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                // Without an Entity there is nowhere to store the value, so even the change
                // notification is skipped.
                if (Entity != null)
                {
                    // Strings are compared by value, so setting "V1" over "V1" leaves the dirty
                    // state as it was.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, so the view always refreshes after
                    // an assignment.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselStatus
        {
            get => Entity?.VesselStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselStatus, value))
                    {
                        Entity.VesselStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStatus);
                }
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string ComponentCode
        {
            get => Entity?.ComponentCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern; a change of position marks the row dirty only when the text
        /// actually differs.
        /// </summary>
        public string Position
        {
            get => Entity?.Position;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string Designer
        {
            get => Entity?.Designer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }
        public string Model
        {
            get => Entity?.Model;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }
        public string SerialNumber
        {
            get => Entity?.SerialNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other properties, but sits after the descriptive fields;
        /// editing the identifier also goes through the conditional dirty marking.
        /// </summary>
        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        #endregion Mapped Maker Detail Properties
    }
}
