/*
 * Wraps one voyage search result entity so a screen can bind to it and edit it. Each property
 * getter reads from the wrapped entity, and each setter writes back to it, calls
 * AddConditionalIsDirty only when Equals finds a real change, and then raises its own change
 * notification. The public fields VesselID, CoyId and PosID sit beside the entity and are filled
 * by whoever builds the row. VesselID and VoyageId feed the voyage order dialog, which opens
 * through a command created on first use, so VesselID must be assigned before that command runs or
 * the dialog receives null for it.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one voyage search result so the screen can bind to it and edit it; every property
    /// reads and writes straight through to the wrapped entity.
    /// </summary>
    public class VoyageSearchResponseViewModel : BaseEntityWrapper<VoyageSearchResponse>
    {
        /// <summary>
        /// The caller supplies the entity, and the wrapper does not create one. If it is null,
        /// every getter returns null or false and every setter silently ignores its value.
        /// </summary>
        public VoyageSearchResponseViewModel(VoyageSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Forwards to the main constructor with isStartMarkingDirty set to true, so callers that
        /// omit it get that setting.
        /// </summary>
        public VoyageSearchResponseViewModel(VoyageSearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// These three are plain public fields, so setting them raises no property change and does
        /// not mark the wrapper dirty.
        /// </summary>
        public string VesselID;
        /// <summary>
        /// Like VesselID, these fields stay null until the code that builds the row assigns them.
        /// </summary>
        public string CoyId;
        public string PosID;

        public string VoyageId
        {
            // With no entity the getter returns null, and the setter below does nothing and raises
            // no change notification.
            get { return this.Entity is null ? null : this.Entity.VoyageId; }
            set
            {
                if (this.Entity is not null)
                {
                    // The wrapper is only marked dirty when the value really changes, so setting
                    // the same value again does not count as an edit.
                    if (!Equals(this.Entity.VoyageId, value))
                    {
                        this.Entity.VoyageId = value;
                        // The entity is updated before AddConditionalIsDirty runs, so the dirty
                        // marking happens after the new value is already stored.
                        this.AddConditionalIsDirty();
                    }
                    // The change notification is raised even when the value is unchanged, as long
                    // as an entity is present.
                    RaisePropertyChanged(() => this.VoyageId);
                }
            }
        }

        /// <summary>
        /// String values go through Equals(object, object), which uses the ordinal, case-sensitive
        /// string comparison. Changing "v01" to "V01" therefore counts as an edit and marks the row
        /// dirty.
        /// </summary>
        public string ShipVoyageNumber
        {
            get { return this.Entity is null ? null : this.Entity.ShipVoyageNumber; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ShipVoyageNumber, value))
                    {
                        this.Entity.ShipVoyageNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipVoyageNumber);
                }
            }
        }

        /// <summary>
        /// Equals on the boxed DateTime values compares ticks only. A new value with the same ticks
        /// but a different Kind is not a change and does not mark the row dirty.
        /// </summary>
        public DateTime? VoyageBeginning
        {
            // The cast gives both branches of the conditional the same nullable type.
            get { return this.Entity is null ? null : this.Entity.VoyageBeginning; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyageBeginning, value))
                    {
                        this.Entity.VoyageBeginning = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageBeginning);
                }
            }
        }

        /// <summary>
        /// Assigning null when an end date is stored counts as a change and marks the row dirty.
        /// Assigning null when it is already null only raises the notification.
        /// </summary>
        public DateTime? VoyageEnd
        {
            get { return this.Entity is null ? null : this.Entity.VoyageEnd; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyageEnd, value))
                    {
                        this.Entity.VoyageEnd = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageEnd);
                }
            }
        }

        /// <summary>
        /// The start port text is stored exactly as given and is not checked against StartPortName
        /// or StartPortCountryCode.
        /// </summary>
        public string VoyagePortBeginning
        {
            get { return this.Entity is null ? null : this.Entity.VoyagePortBeginning; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyagePortBeginning, value))
                    {
                        this.Entity.VoyagePortBeginning = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyagePortBeginning);
                }
            }
        }

        public string VoyagePortEnd
        {
            get { return this.Entity is null ? null : this.Entity.VoyagePortEnd; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyagePortEnd, value))
                    {
                        this.Entity.VoyagePortEnd = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyagePortEnd);
                }
            }
        }

        public string VoyageDescription
        {
            get { return this.Entity is null ? null : this.Entity.VoyageDescription; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyageDescription, value))
                    {
                        this.Entity.VoyageDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageDescription);
                }
            }
        }

        /// <summary>
        /// The country code is set on its own; changing StartPortName does not update it, so the
        /// two can disagree if only one is set.
        /// </summary>
        public string StartPortCountryCode
        {
            get { return this.Entity is null ? null : this.Entity.StartPortCountryCode; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.StartPortCountryCode, value))
                    {
                        this.Entity.StartPortCountryCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartPortCountryCode);
                }
            }
        }

        public string StartPortName
        {
            get { return this.Entity is null ? null : this.Entity.StartPortName; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.StartPortName, value))
                    {
                        this.Entity.StartPortName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartPortName);
                }
            }
        }

        /// <summary>
        /// Follows the same write-through pattern as StartPortName, for the end of the voyage.
        /// </summary>
        public string EndPortName
        {
            get { return this.Entity is null ? null : this.Entity.EndPortName; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.EndPortName, value))
                    {
                        this.Entity.EndPortName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndPortName);
                }
            }
        }

        public string EndPortCountryCode
        {
            get { return this.Entity is null ? null : this.Entity.EndPortCountryCode; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.EndPortCountryCode, value))
                    {
                        this.Entity.EndPortCountryCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Both sides are boxed bools, so assigning the value already stored only raises the
        /// notification and leaves the dirty state alone.
        /// </summary>
        public bool IsVoyageOrderApplicable
        {
            // With no entity this reads as false, so a bound control cannot tell a missing entity
            // from a voyage where the flag is off.
            get { return this.Entity is null ? false : this.Entity.IsVoyageOrderApplicable; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.IsVoyageOrderApplicable, value))
                    {
                        this.Entity.IsVoyageOrderApplicable = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsVoyageOrderApplicable);
                }
            }
        }

        /// <summary>
        /// The closed state is held as text, not as a bool, so any string is stored and compared
        /// exactly. For example, "Y" and "y" count as different values.
        /// </summary>
        public string VoyageClosed
        {
            get { return this.Entity is null ? null : this.Entity.VoyageClosed; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyageClosed, value))
                    {
                        this.Entity.VoyageClosed = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageClosed);
                }
            }
        }

        /// <summary>
        /// The charter text is stored as given; an empty string and null are different values here,
        /// so switching between them marks the row dirty.
        /// </summary>
        public string VoyageCharter
        {
            get { return this.Entity is null ? null : this.Entity.VoyageCharter; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyageCharter, value))
                    {
                        this.Entity.VoyageCharter = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageCharter);
                }
            }
        }

        /// <summary>
        /// The completed state is kept as text like VoyageClosed and follows the same exact string
        /// comparison.
        /// </summary>
        public string VoyageCompleted
        {
            get { return this.Entity is null ? null : this.Entity.VoyageCompleted; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VoyageCompleted, value))
                    {
                        this.Entity.VoyageCompleted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageCompleted);
                }
            }
        }


        /// <summary>
        /// Stays null until ViewVoyageOrderCommand is first read.
        /// </summary>
        private RelayCommand _viewVoyageOrderCommand;
        public RelayCommand ViewVoyageOrderCommand
        {
            // The command is created on first use and then reused, so every binding gets the same
            // instance.
            get { return _viewVoyageOrderCommand ?? (_viewVoyageOrderCommand = new RelayCommand(ViewVoyageOrder)); }
        }

        /// <summary>
        /// Opens the voyage order dialog for this row, passing the vessel and voyage ids under the
        /// keys "VesselId" and "VoyId".
        /// </summary>
        private void ViewVoyageOrder()
        {
            // Only VesselID and VoyageId are sent; CoyId and PosID are not passed to the dialog.
            Dictionary<string, object> paramDict = new Dictionary<string, object>()
            {
                { "VesselId", VesselID },
                { "VoyId", VoyageId },
                
            };

            // The dialog is opened through the module navigation service with this row's
            // navigation context and the two ids. If VesselID was never assigned, the dictionary
            // holds null under "VesselId".
            this.VMService.ModuleNavigationService.VoyageReporting.OpenViewSpeedOrderDialog(this.NavigationContext, paramDict);
        }

    }
}
