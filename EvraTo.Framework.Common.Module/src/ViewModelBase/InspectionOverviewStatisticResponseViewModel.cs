/*
 * Presents one inspection overview statistic record for binding by wrapping a response entity and
 * exposing its fields as change-notifying properties. Each entity-backed property reads through to
 * the wrapped Entity and returns the type's default when no entity is present. On a changed value
 * it writes the value back and calls AddConditionalIsDirty before raising a change notification.
 * The constructor runs OnInitialised once, after the base constructor has attached the entity, to
 * build two display strings, Location and InspectorDetails. Those two strings live only in fields
 * of this view model, and the setters here do not rebuild them when the underlying properties
 * change later.
 */
using System;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionOverviewStatisticResponseViewModel : BaseEntityWrapper<InspectionOverviewStatisticResponse>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public InspectionOverviewStatisticResponseViewModel(InspectionOverviewStatisticResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // OnInitialised reads FromLocation, ToLocation, the inspector flags and InspectorName
            // through the entity-backed properties, so it must run after the base constructor has
            // stored the entity. With no entity those reads all yield defaults, and the display
            // strings come out as an empty location and "Third Party - ".
            OnInitialised();
        }

        /// <summary>
        /// Display text built from FromLocation and ToLocation; it is kept only here and is never
        /// copied into the entity.
        /// </summary>
        private string _location;
        /// <summary>
        /// Display text combining the inspector category and name; OnInitialised writes it directly
        /// and then raises the notification itself.
        /// </summary>
        private string _inspectorDetails;

        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                // While no entity is wrapped the assignment is dropped: nothing is stored, marked
                // dirty or announced, and the getter above keeps returning null.
                if (Entity != null)
                {
                    // Equals compares the two strings by value, so assigning identical text again
                    // skips the dirty mark. The notification below is still raised for every
                    // assignment made while an entity is present, and the other entity-backed
                    // properties in this class follow the same steps.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string InspectionId
        {
            get { return Entity == null ? default(string) : Entity.InspectionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        public string InspectionTypeId
        {
            get { return Entity == null ? default(string) : Entity.InspectionTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }
        public string InspectionType
        {
            get { return Entity == null ? default(string) : Entity.InspectionType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        public Nullable<int> DefaultInterval
        {
            get { return Entity == null ? default(Nullable<int>) : Entity.DefaultInterval; }
            set
            {
                if (Entity != null)
                {
                    // For the nullable interval, null against null counts as equal and null
                    // against any number counts as a change, so clearing a set value marks the
                    // entity dirty once.
                    if (!Equals(Entity.DefaultInterval, value))
                    {
                        Entity.DefaultInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultInterval);
                }
            }
        }
        public Nullable<DateTime> OccuredDate
        {
            get { return Entity == null ? default(Nullable<DateTime>) : Entity.OccuredDate; }
            set
            {
                if (Entity != null)
                {
                    // Dates are compared as boxed nullable values, so two equal DateTime values
                    // are treated as unchanged, while a switch between null and a date is a
                    // change.
                    if (!Equals(Entity.OccuredDate, value))
                    {
                        Entity.OccuredDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OccuredDate);
                }
            }
        }
        public Nullable<DateTime> NextDueDate
        {
            get { return Entity == null ? default(Nullable<DateTime>) : Entity.NextDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }
        /// <summary>
        /// Location is composed from this value and ToLocation only at construction; later
        /// assignments here or to ToLocation leave Location as it was until it is set directly.
        /// </summary>
        public string FromLocation
        {
            get { return Entity == null ? default(string) : Entity.FromLocation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromLocation, value))
                    {
                        Entity.FromLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromLocation);
                }
            }
        }
        public string ToLocation
        {
            get { return Entity == null ? default(string) : Entity.ToLocation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToLocation, value))
                    {
                        Entity.ToLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToLocation);
                }
            }
        }
        public string CompanyName
        {
            get { return Entity == null ? default(string) : Entity.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        public bool IsDetention
        {
            get { return Entity == null ? default(bool) : Entity.IsDetention; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDetention, value))
                    {
                        Entity.IsDetention = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDetention);
                }
            }
        }
        public int TotalFindingCount
        {
            get { return Entity == null ? default(int) : Entity.TotalFindingCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFindingCount, value))
                    {
                        Entity.TotalFindingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalFindingCount);
                }
            }
        }
        public int OutStandingFindingCount
        {
            get { return Entity == null ? default(int) : Entity.OutStandingFindingCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutStandingFindingCount, value))
                    {
                        Entity.OutStandingFindingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutStandingFindingCount);
                }
            }
        }
        public int OverdueFindingCount
        {
            get { return Entity == null ? default(int) : Entity.OverdueFindingCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverdueFindingCount, value))
                    {
                        Entity.OverdueFindingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverdueFindingCount);
                }
            }
        }
        public string StatusShortCode
        {
            get { return Entity == null ? default(string) : Entity.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity == null ? default(string) : Entity.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public string Source
        {
            get { return Entity == null ? default(string) : Entity.Source; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Source);
                }
            }
        }
        /// <summary>
        /// InspectorName feeds InspectorDetails once, in OnInitialised; renaming the inspector
        /// afterwards does not update that text.
        /// </summary>
        public string InspectorName
        {
            get { return Entity == null ? default(string) : Entity.InspectorName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectorName, value))
                    {
                        Entity.InspectorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectorName);
                }
            }
        }
        public string InspectorTitle
        {
            get { return Entity == null ? default(string) : Entity.InspectorTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectorTitle, value))
                    {
                        Entity.InspectorTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectorTitle);
                }
            }
        }
        public string InspectorDepartment
        {
            get { return Entity == null ? default(string) : Entity.InspectorDepartment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectorDepartment, value))
                    {
                        Entity.InspectorDepartment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectorDepartment);
                }
            }
        }
        /// <summary>
        /// OnInitialised reads the inspector flags in a fixed order, ship staff first and then
        /// office, so when both are true the details show Ship Staff.
        /// </summary>
        public bool IsInspectedByShipStaff
        {
            get { return Entity == null ? default(bool) : Entity.IsInspectedByShipStaff; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInspectedByShipStaff, value))
                    {
                        Entity.IsInspectedByShipStaff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInspectedByShipStaff);
                }
            }
        }
        public bool IsInspectedByOffice
        {
            get { return Entity == null ? default(bool) : Entity.IsInspectedByOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInspectedByOffice, value))
                    {
                        Entity.IsInspectedByOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInspectedByOffice);
                }
            }
        }
        /// <summary>
        /// OnInitialised does not read this flag: the Third Party label is used whenever neither
        /// ship staff nor office is set, whatever this value holds.
        /// </summary>
        public bool IsInspectedByThirdParty
        {
            get { return Entity == null ? default(bool) : Entity.IsInspectedByThirdParty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInspectedByThirdParty, value))
                    {
                        Entity.IsInspectedByThirdParty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInspectedByThirdParty);
                }
            }
        }
        public Nullable<int> DetainedDays
        {
            get { return Entity == null ? default(Nullable<int>) : Entity.DetainedDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DetainedDays, value))
                    {
                        Entity.DetainedDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetainedDays);
                }
            }
        }
        public string DetentionStatus
        {
            get { return Entity == null ? default(string) : Entity.DetentionStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DetentionStatus, value))
                    {
                        Entity.DetentionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetentionStatus);
                }
            }
        }

        /// <summary>
        /// Builds the two display strings from the entity-backed properties; it only reads entity
        /// data and assigns view-model state, so nothing is written back to the entity.
        /// </summary>
        private void OnInitialised()
        {
            // ToLocation is appended with a " to " separator only when it has visible text, and a
            // null inside an interpolated string becomes empty. From "Port A" and To "Port B" give
            // "Port A to Port B"; a blank To gives "Port A"; a null From with To "Port B" gives "
            // to Port B".
            Location = $"{FromLocation}{(!string.IsNullOrWhiteSpace(ToLocation) ? $" to {ToLocation}" : null)}";
            // Starts empty, but every branch below overwrites it, so the label is never empty in
            // the final text.
            var inspectorType = string.Empty;
            if (IsInspectedByShipStaff)
            {
                inspectorType = "Ship Staff";
            }
            else if (IsInspectedByOffice)
            {
                inspectorType = "Office Staff";
            }
            else
            {
                // Reached when neither ship staff nor office is set, including the case with no
                // entity, where every flag reads false.
                inspectorType = "Third Party";
            }
            // For example, an office inspection with InspectorName "X" gives "Office Staff - X"; a
            // null InspectorName leaves the text ending in "- ".
            _inspectorDetails = $"{inspectorType} - {InspectorName}";
            // The field is set directly rather than through InspectorDetails, so this explicit
            // call is what tells bindings the text changed; Location above is announced by its own
            // setter.
            RaisePropertyChanged(() => InspectorDetails);
        }

        public string Location
        {
            get { return _location; }
            // Accepts any value, including null, and raises a notification on every assignment;
            // the value is not stored in the entity, and AddConditionalIsDirty is not called.
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }

        public string InspectorDetails
        {
            get { return _inspectorDetails; }
            // Like Location, this text can be replaced wholesale. OnInitialised writes the backing
            // field instead, bypassing this setter, and raises the same notification itself.
            set
            {
                _inspectorDetails = value;
                RaisePropertyChanged(() => InspectorDetails);
            }
        }
    }
}
