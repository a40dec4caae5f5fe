/*
 * Presents one vessel's crew-planning details as bindable properties over a CrewMOVesselDetails
 * entity. String properties read as null and integer totals read as 0 while no entity is wrapped.
 * Every setter writes through only when an entity exists. A changed value calls
 * AddConditionalIsDirty before the change notification, and an equal value raises only the
 * notification. No value here is derived from another: the officer, rating, trainee and on-board
 * totals are stored exactly as assigned.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
 
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Has a single constructor that takes an existing entity, so every instance starts wrapping
    /// whatever the caller passes.
    /// </summary>
    public class CrewMOVesselDetailsViewModel : BaseEntityWrapper<CrewMOVesselDetails>
    {
        public string VesselId {
            get
            {
                // Null stands for both a missing entity and an entity whose VesselId is null, and
                // readers cannot tell the two apart.
                return (Entity == null) ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // For strings object.Equals uses ordinal, case-sensitive comparison, so
                    // changing "abc" to "ABC" marks the wrapper dirty, and so does replacing null
                    // with an empty string.
                    if (!object.Equals(Entity.VesselId,value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Notifies on every write while an entity is present, including writes that
                    // leave the identifier unchanged.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName {
            get
            {
                return (Entity == null) ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName,value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string VesselType {
            get
            {
                // Type is kept as free text; nothing here checks it against a list of allowed
                // values.
                return (Entity == null) ? null : Entity.VesselType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType,value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }
        public string Client {
            get
            {
                return (Entity == null) ? null : Entity.Client;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Client,value))
                    {
                        Entity.Client = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Client);
                }
            }
        }
        /// <summary>
        /// Held as a string and compared as text, so " 123" and "123" count as different values.
        /// </summary>
        public string ImoNumber {
            get
            {
                return (Entity == null) ? null : Entity.ImoNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImoNumber,value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }
        public string TechnicalOffice {
            get
            {
                return (Entity == null) ? null : Entity.TechnicalOffice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalOffice,value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }
        public string Flag {
            get
            {
                // Same write-through rule: the change notification follows the dirty call, so
                // handlers that react to the notification see the dirty state already updated.
                return (Entity == null) ? null : Entity.Flag;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Flag,value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }
        public string VesselManagementId {
            get
            {
                return (Entity == null) ? null : Entity.VesselManagementId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementId,value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }
        public string VesselPlanningCell {
            get
            {
                // The planning cell and its manager are independent properties; setting one never
                // updates the other.
                return (Entity == null) ? null : Entity.VesselPlanningCell;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselPlanningCell,value))
                    {
                        Entity.VesselPlanningCell = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselPlanningCell);
                }
            }
        }
        public string VesselPlanningCellManager {
            get
            {
                return (Entity == null) ? null : Entity.VesselPlanningCellManager;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselPlanningCellManager,value))
                    {
                        Entity.VesselPlanningCellManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselPlanningCellManager);
                }
            }
        }
        public int TotalOfficers {
            get
            {
                // Integer totals fall back to 0 when no entity is wrapped, unlike the string
                // properties above, which fall back to null.
                return (Entity == null) ? 0 : Entity.TotalOfficers;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed ints by value, so 12 over 12 is unchanged
                    // and 12 over 13 is a change.
                    if (!object.Equals(Entity.TotalOfficers,value))
                    {
                        Entity.TotalOfficers = value;
                        // Called before RaisePropertyChanged, so any handler triggered by the
                        // notification runs after the dirty call.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalOfficers);
                }
            }
        }
        public int TotalRatings {
            get
            {
                return (Entity == null) ? 0 : Entity.TotalRatings;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRatings,value))
                    {
                        Entity.TotalRatings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRatings);
                }
            }
        }
        public int TotalTrainees {
            get
            {
                // Trainees are stored on their own and are not added to the officer or rating
                // totals here.
                return (Entity == null) ? 0 : Entity.TotalTrainees;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalTrainees,value))
                    {
                        Entity.TotalTrainees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalTrainees);
                }
            }
        }
        public int TotalCellOnBoard {
            get
            {
                // Read straight from the entity like every other total, with no sum computed in
                // this wrapper.
                return (Entity == null) ? 0 : Entity.TotalCellOnBoard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCellOnBoard,value))
                    {
                        Entity.TotalCellOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCellOnBoard);
                }
            }
        }
        public int TotalVesselOnBoard {
            get
            {
                // The vessel-level total is independent of the cell-level one; a value of 20 here
                // alongside 25 there is kept as given.
                return (Entity == null) ? 0 : Entity.TotalVesselOnBoard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalVesselOnBoard,value))
                    {
                        Entity.TotalVesselOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalVesselOnBoard);
                }
            }
        }

        /// <summary>
        /// Only isStartMarkingDirty varies per caller; the third and fifth base arguments are the
        /// fixed literals false and true.
        /// </summary>
        public CrewMOVesselDetailsViewModel(CrewMOVesselDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
