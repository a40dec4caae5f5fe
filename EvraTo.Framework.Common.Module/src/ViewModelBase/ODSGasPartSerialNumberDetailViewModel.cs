/*
 * Wraps an ODS gas part serial number detail entity for binding. Each entity-backed property reads
 * through to the entity, and its setter writes only when the value differs, calls
 * AddConditionalIsDirty, then raises a change notification. The full constructor runs
 * OnInitialised. That sets the unique identifier from ID, builds a location lookup whose selection
 * callback fills LocationId, Location and LocationHierarchy, builds the attachment collection
 * keyed by SsnId and VesselId, and registers the required-field rules. The collection's change
 * event feeds AttachmentCount and HasAttachments back into this wrapper, and real serial number
 * edits are pushed to whoever set OnSerialNumberChange.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ODSGasPartSerialNumberDetailViewModel : BaseEntityWrapper<ODSGasPartSerialNumberDetail>
    {
        /// <summary>
        /// Single delegate field, invoked with this view model only when a SerialNumber assignment
        /// actually changes the entity's value, after AddConditionalIsDirty and before the
        /// property-changed notification. Assigning with = replaces an earlier handler, += chains
        /// them, and a null field means no callback.
        /// </summary>
        public System.Action<ODSGasPartSerialNumberDetailViewModel> OnSerialNumberChange;

        #region View Model Properties       

        /// <summary>
        /// These four fields hold UI-side state that is not stored on the entity, so their setters
        /// below never call AddConditionalIsDirty. The first three are filled only by
        /// OnInitialised; _selectedCondition changes only when SelectedCondition is assigned from
        /// outside.
        /// </summary>
        private DocumentDetailCollectionViewModel _documentItems;
        private bool _hasAttachments;
        private LocationLookupControlViewModel _locationLookup;
        private MaintenanceAttributeLookupViewModel _selectedCondition;

        /// <summary>
        /// Pattern shared by the entity-backed properties here: with no Entity the getter falls
        /// back to false, 0 or null, and the setter does nothing, not even notify. With an Entity,
        /// an unchanged value skips AddConditionalIsDirty but PropertyChanged is still raised, so
        /// rebinding the same value refreshes the view without dirtying.
        /// </summary>
        public bool IsRented
        {
            get => Entity?.IsRented ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRented, value))
                    {
                        Entity.IsRented = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRented);
                }
            }
        }

        public string StatusDescription
        {
            get => Entity?.StatusDescription;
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

        public string MlaIdStatus
        {
            get => Entity?.MlaIdStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdStatus, value))
                    {
                        Entity.MlaIdStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIdStatus);
                }
            }
        }

        public string MlaIdUISource
        {
            get => Entity?.MlaIdUISource;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdUISource, value))
                    {
                        Entity.MlaIdUISource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIdUISource);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string ManufacturerName
        {
            get => Entity?.ManufacturerName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManufacturerName, value))
                    {
                        Entity.ManufacturerName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManufacturerName);
                }
            }
        }

        /// <summary>
        /// Plain string copies of the condition on the entity; assigning SelectedCondition does not
        /// update Condition or ConditionId.
        /// </summary>
        public string Condition
        {
            get => Entity?.Condition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        public string ConditionId
        {
            get => Entity?.ConditionId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }

        public string Location
        {
            get => Entity?.Location;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string LocationId
        {
            get => Entity?.LocationId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        /// <summary>
        /// Equals compares boxed decimal? values by numeric value, so assigning 1.00 when the
        /// entity holds 1.0 counts as unchanged: no dirty call, only a notification. Null replacing
        /// null is likewise unchanged.
        /// </summary>
        public decimal? Mass
        {
            get => Entity?.Mass;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Mass, value))
                    {
                        Entity.Mass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Mass);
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
                        // Reached only on a real change, so assigning the same serial number again
                        // never reaches OnSerialNumberChange subscribers.
                        OnSerialNumberChanged();
                    }

                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        private void OnSerialNumberChanged()
        {
            OnSerialNumberChange?.Invoke(this);
        }

        public string VivId
        {
            get => Entity?.VivId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string SsnId
        {
            get => Entity?.SsnId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        public bool IsCertificateReceived
        {
            get => Entity?.IsCertificateReceived ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateReceived, value))
                    {
                        Entity.IsCertificateReceived = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCertificateReceived);
                }
            }
        }

        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Also written by RaiseDocChanges from the attachment collection, so adding or removing
        /// documents calls AddConditionalIsDirty whenever the count moves.
        /// </summary>
        public int AttachmentCount
        {
            get => Entity?.AttachmentCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public string LocationHierarchy
        {
            get => Entity?.LocationHierarchy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationHierarchy, value))
                    {
                        Entity.LocationHierarchy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationHierarchy);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called only from the full constructor, after the base has set Entity and
        /// NavigationContext. The steps read ID, VesselId, SsnId and AttachmentCount, so those must
        /// already be present.
        /// </summary>
        private void OnInitialised()
        {
            // Stores ID's text on the entity through the UniqueIdentifier setter, which calls
            // AddConditionalIsDirty if the stored value differed.
            UniqueIdentifier = ID.ToString();
            // VesselId is passed once here, so a later VesselId change does not reach this lookup.
            // A null selection, or one without an Entity, sets all three location properties to an
            // empty string, which then fails the LocationId rule as blank.
            LocationLookup = new LocationLookupControlViewModel(NavigationContext, VesselId, (selectedItem) =>
            {
                LocationId = (selectedItem != null && selectedItem.Entity != null) ? selectedItem.Entity.Identifier : string.Empty;
                Location = (selectedItem != null && selectedItem.Entity != null) ? selectedItem.Entity.Description : string.Empty;
                LocationHierarchy = (selectedItem != null && selectedItem.Entity != null) ? selectedItem.Entity.LongDescription : string.Empty;

            });

            // Seeds the flag from the loaded count before the collection exists; for example, a
            // count of 3 gives true and 0 gives false.
            HasAttachments = AttachmentCount > 0;
            // Uses SsnId and VesselId as they stand now; changing either later does not rebuild
            // the collection.
            DocumentItems = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
            {
                SourceId = SsnId,
                VesselId = VesselId,
                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.EnvironmentalGasPartSerialNumberView,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.ODSGasEquipment,
                IsFinalSave = false,
                IsLinkButtonVisible = false,
                EtxId = "GLAS00000151"
            });
            DocumentItems.OnDocumentCollectionChanged += RaiseDocChanges;
            CreateValidations();
        }

        /// <summary>
        /// Takes the collection's current count, or 0 if DocumentItems has been set to null, then
        /// derives HasAttachments from it. For example, going from 0 to 2 documents sets
        /// AttachmentCount to 2, calling AddConditionalIsDirty, and HasAttachments to true.
        /// </summary>
        private void RaiseDocChanges()
        {

            AttachmentCount = (DocumentItems != null) ? DocumentItems.AttachmentCount : 0;
            HasAttachments = AttachmentCount > 0;
        }

        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            // Null, empty or whitespace-only input, such as three spaces, all give "Serial number
            // cannot be blank".
            AddPropertyValidation(() => SerialNumber, () =>
            {
                return string.IsNullOrWhiteSpace(SerialNumber) ?
                string.Format("{0} cannot be blank", "Serial number") : string.Empty;
            });
            AddPropertyValidation(() => LocationId, () =>
            {
                return string.IsNullOrWhiteSpace(LocationId) ?
                string.Format("{0} cannot be blank", "Location") : string.Empty;
            });
            // Checked on the lookup object rather than the entity: a null SelectedCondition, or
            // one whose AttributeId is blank, fails whatever Condition or ConditionId hold.
            AddPropertyValidation(() => SelectedCondition, () =>
            {
                return SelectedCondition == null || string.IsNullOrWhiteSpace(SelectedCondition.AttributeId) ?
                string.Format("{0} cannot be blank", "Condition") : string.Empty;
            });
            // Only a missing value and exactly zero are rejected, checked in that order. Null
            // gives the blank message, and 0 or 0.00, equal as decimals, gives "Mass cannot be
            // zero.".
            AddPropertyValidation(() => Mass, () =>
            {
                return !Mass.HasValue ?
                string.Format("{0} cannot be blank", "Mass") : Mass.Value == decimal.Zero ? string.Format("{0} cannot be zero.", "Mass") : string.Empty;
            });
        }

        #endregion

        /// <summary>
        /// These four UI-side properties raise PropertyChanged on every set, even when the value is
        /// unchanged.
        /// </summary>
        public DocumentDetailCollectionViewModel DocumentItems
        {
            get { return _documentItems; }
            set
            {
                _documentItems = value;
                RaisePropertyChanged(() => DocumentItems);
            }
        }

        public bool HasAttachments
        {
            get { return _hasAttachments; }
            set
            {
                _hasAttachments = value;
                RaisePropertyChanged(() => HasAttachments);
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                _locationLookup = value;
                RaisePropertyChanged(() => LocationLookup);
            }
        }

        public MaintenanceAttributeLookupViewModel SelectedCondition
        {
            get { return _selectedCondition; }
            set
            {
                _selectedCondition = value;
                RaisePropertyChanged(() => SelectedCondition);
            }
        }

        public string UniqueIdentifier
        {
            get { return Entity == null ? default(string) : Entity.UniqueIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }

        /// <summary>
        /// Wraps a fresh entity with no navigation context and isNew true. It skips OnInitialised,
        /// so no lookup, attachment collection or validation rules exist and UniqueIdentifier keeps
        /// the entity's value.
        /// </summary>
        public ODSGasPartSerialNumberDetailViewModel()
            : base(new ODSGasPartSerialNumberDetail(), null, true)
        {
        }

        /// <summary>
        /// The base must store entity and context first, because OnInitialised reads both through
        /// Entity and NavigationContext.
        /// </summary>
        public ODSGasPartSerialNumberDetailViewModel(ODSGasPartSerialNumberDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
