/*
 * Wraps an AdvancedNotificationDetail entity for editing. Each property reads from and writes to
 * the entity, marks the wrapper dirty only when a value really changes, and raises change
 * notification. InitialiseLookups builds five port lookups and one port-agency lookup,
 * preselecting them from the Ids and names already on the entity, so it should run once the entity
 * holds its values. Each lookup's selection callback writes the chosen Id and name back through
 * these same properties. Validation rules are registered once from both constructors, Validate
 * adds the waste-record check, and Cleanup releases the lookups before the base cleanup.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Resource.EnvironmentalManagement;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AdvancedNotificationDetailViewModel : BaseEntityWrapper<AdvancedNotificationDetail>
    {
        /// <summary>
        /// Backing fields for the five port lookups and the agency lookup. InitialiseLookups
        /// assigns them, and the matching properties further down expose them with change
        /// notification.
        /// </summary>
        private PortLookupControlViewModel _portToNotifyLookup;
        private PortLookupControlViewModel _lastDischargePortLookup;
        private PortLookupControlViewModel _lastPortLookup;
        private PortLookupControlViewModel _nextDischargePortLookup;
        private PortLookupControlViewModel _nextPortLookup;
        private CompanyLookupControlViewModel _portAgencyLookup;

        /// <summary>
        /// Saves through the vessel service. The second argument is passed as true on every save.
        /// </summary>
        protected override Task<UpdateResponse<AdvancedNotificationDetail>> ExecuteSave(AdvancedNotificationDetail entity, CancellationToken token)
        {
            // The token goes to the service unchanged, and the service's task is returned without
            // being awaited. A failed save therefore surfaces to whoever awaits ExecuteSave, not
            // here.
            return VMService.DataService.VesselServiceCoreAPI.SaveAdvancedNotificationDetail(entity, true, token);
        }

        /// <summary>
        /// Arrival is the anchor for the date checks. Last discharge must not be after it and
        /// departure must not be before it.
        /// </summary>
        public DateTime? ArrivalDateTime
        {
            // Reads as null while no entity is attached. Bindings show an empty picker then, and
            // the arrival validation reports it as missing.
            get => Entity?.ArrivalDateTime;
            set
            {
                // With no entity, the assignment is dropped. Nothing is stored, nothing is marked
                // dirty and no notification is raised.
                if (Entity != null)
                {
                    // Equals on the boxed nullable compares by value, so re-entering the same date
                    // and time does not mark the wrapper dirty. Two nulls also count as equal.
                    if (!Equals(Entity.ArrivalDateTime, value))
                    {
                        Entity.ArrivalDateTime = value;
                        AddConditionalIsDirty();
                        // ArrivalDate and ArrivalTime read this same value, so a change must also
                        // notify both of them.
                        OnArrivalDateTimeChanged();
                    }

                    // Raised even when the value is unchanged, so the binding re-reads the entity
                    // value. This does nothing while Entity is null.
                    RaisePropertyChanged(() => ArrivalDateTime);
                }
            }
        }


        /// <summary>
        /// Same pattern as ArrivalDateTime, but a change raises only this property's own
        /// notification. The arrival rule that compares against departure is not re-raised from
        /// here.
        /// </summary>
        public DateTime? DepartureDateTime
        {
            get => Entity?.DepartureDateTime;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureDateTime, value))
                    {
                        Entity.DepartureDateTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartureDateTime);
                }
            }
        }

        /// <summary>
        /// Same pattern. Like departure, a change here does not re-raise the ArrivalDate
        /// notification, even though the arrival rule reads this value.
        /// </summary>
        public DateTime? LastDischargeDatetime
        {
            get => Entity?.LastDischargeDatetime;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastDischargeDatetime, value))
                    {
                        Entity.LastDischargeDatetime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastDischargeDatetime);
                }
            }
        }

        /// <summary>
        /// Any integer is stored here, including zero and negatives. The 1 to 365 range is enforced
        /// only by the validation rule registered in AddValidation.
        /// </summary>
        public int? NotificationDays
        {
            get => Entity?.NotificationDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotificationDays, value))
                    {
                        Entity.NotificationDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NotificationDays);
                }
            }
        }

        /// <summary>
        /// The waste-record check runs outside base.Validate, so it also blocks saving. An empty
        /// list, a null list, or a list where every record is marked deleted all fail it.
        /// </summary>
        public override bool Validate()
        {
            // Unlike the property accessors, this reads Entity without a null check, so Validate
            // expects an entity to be attached. For example, two records that are both marked
            // deleted leave dischargeInfoPresent false.
            var dischargeInfoPresent = Entity.WasteRecords != null && Entity.WasteRecords.Any(obj => !obj.IsDeleted);
            if (!dischargeInfoPresent)
            {
                // Called before base.Validate. The alert therefore shows even when property
                // validation fails as well.
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least single discharge/rob details are mandatory");
            }

            // base.Validate sits on the left of the &&, so it runs even when the records are
            // missing and the property errors still appear. With the flag on the left,
            // short-circuiting would skip property validation whenever the records were absent.
            return base.Validate() && dischargeInfoPresent;
        }

        /// <summary>
        /// Each lookup is preselected from the Id and name already on the entity, so an existing
        /// notice opens with its ports and agency shown. No selection is made when the Id is blank.
        /// </summary>
        public void InitialiseLookups()
        {
            // The two nulls leave the lookup without an initial item. The callback is what copies
            // later selections back into PortToNotifyId and PortToNotify.
            PortToNotifyLookup = new PortLookupControlViewModel(NavigationContext, null, null, PortToNotifyLookupOnSelectedItemChanged);
            if (!string.IsNullOrWhiteSpace(PortToNotifyId))
            {
                // The preselected port carries only the identifier and the name. Other PortDetail
                // fields such as the country stay unset on this item.
                PortToNotifyLookup.SelectedItem = new PortLookupWrapper
                {
                    Entity = new PortDetail
                    {
                        PortIdentifier = PortToNotifyId,
                        PortName = PortToNotify
                    }
                };
            }

            // Same pattern for the last discharge port. LastDischargePortId maps to PortIdentifier
            // and LastDischargePort maps to PortName.
            LastDischargePortLookup = new PortLookupControlViewModel(NavigationContext, null, null, LastDischargePortLookupOnSelectedItemChanged);
            if (!string.IsNullOrWhiteSpace(LastDischargePortId))
            {
                LastDischargePortLookup.SelectedItem = new PortLookupWrapper
                {
                    Entity = new PortDetail
                    {
                        PortIdentifier = LastDischargePortId,
                        PortName = LastDischargePort
                    }
                };
            }

            // Same pattern for the last port, fed from LastPortId and LastPort.
            LastPortLookup = new PortLookupControlViewModel(NavigationContext, null, null, LastPortLookupOnSelectedItemChanged);
            if (!string.IsNullOrWhiteSpace(LastPortId))
            {
                LastPortLookup.SelectedItem = new PortLookupWrapper
                {
                    Entity = new PortDetail
                    {
                        PortIdentifier = LastPortId,
                        PortName = LastPort
                    }
                };
            }

            // Same pattern for the next discharge port, fed from NextDischargePortId and
            // NextDischargePort.
            NextDischargePortLookup = new PortLookupControlViewModel(NavigationContext, null, null, NextDischargePortLookupOnSelectedItemChanged);
            if (!string.IsNullOrWhiteSpace(NextDischargePortId))
            {
                NextDischargePortLookup.SelectedItem = new PortLookupWrapper
                {
                    Entity = new PortDetail
                    {
                        PortIdentifier = NextDischargePortId,
                        PortName = NextDischargePort
                    }
                };
            }

            // Same pattern for the next port, fed from NextPortId and NextPort.
            NextPortLookup = new PortLookupControlViewModel(NavigationContext, null, null, NextPortLookupOnSelectedItemChanged);
            if (!string.IsNullOrWhiteSpace(NextPortId))
            {
                NextPortLookup.SelectedItem = new PortLookupWrapper
                {
                    Entity = new PortDetail
                    {
                        PortIdentifier = NextPortId,
                        PortName = NextPort
                    }
                };
            }

            // Stays null when AgencyId is blank, so the agency lookup then opens with nothing
            // selected.
            CompanySearchResponse selectedAgency = null;

            if (!string.IsNullOrWhiteSpace(AgencyId))
            {
                // These four fields are exactly the four that
                // PortAgencyLookupOnSelectedItemChanged writes back, so a preselected agency
                // round-trips without losing its address or email.
                selectedAgency = new CompanySearchResponse
                {
                    CompanyId = AgencyId,
                    CompanyName = AgencyName,
                    Address = AgencyAddress,
                    Email = AgencyEmail
                };
            }

            // The agency lookup is limited to port agencies only. The selection is passed in
            // through the parameters, not set afterwards.
            var parameters = new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.PortAgency,
                SelectedItem = selectedAgency,
                CompanyTypes = new List<CompanyTypeEnum>
                    {CompanyTypeEnum.PortAgency}
            };
            // Constructed after the parameters are complete, so the preselected agency is in place
            // from the moment the lookup exists.
            PortAgencyLookup = new CompanyLookupControlViewModel(NavigationContext, parameters, PortAgencyLookupOnSelectedItemChanged, false);
        }

        private void PortAgencyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> portAgencyDetail)
        {
            // A selection with no CompanyId counts as cleared. All four agency fields are then
            // nulled together, which makes the AgencyId validation fail.
            if (portAgencyDetail != null && portAgencyDetail.Entity != null && !string.IsNullOrEmpty(portAgencyDetail.Entity.CompanyId))
            {
                // Each assignment goes through its property setter, so every field that changes is
                // marked dirty and notified on its own. A CompanyId made only of spaces passes the
                // IsNullOrEmpty test above and is stored here. It then fails the AgencyId rule,
                // which uses IsNullOrWhiteSpace.
                AgencyId = portAgencyDetail.Entity.CompanyId;
                AgencyAddress = portAgencyDetail.Entity.Address;
                AgencyEmail = portAgencyDetail.Entity.Email;
                AgencyName = portAgencyDetail.Entity.CompanyName;
            }
            else
            {
                AgencyId = null;
                AgencyAddress = null;
                AgencyEmail = null;
                AgencyName = null;
            }
        }

        private void NextPortLookupOnSelectedItemChanged(PortLookupWrapper port)
        {
            // A port with a blank identifier falls through both branches. The previous NextPort
            // values stay as they were and are not cleared. The other port handlers behave the
            // same way.
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    // The Id and the name are written together, so the pair stays matched to the
                    // same selected port.
                    NextPortId = port.Entity.PortIdentifier;
                    NextPort = port.Entity.PortName;
                }
            }
            else
            {
                // Only a null selection or a selection with no entity reaches this branch. Both
                // halves of the pair are cleared together.
                NextPortId = null;
                NextPort = null;
            }
        }

        private void NextDischargePortLookupOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                // Whitespace-only identifiers are ignored, so the stored next discharge port stays
                // as it was.
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    NextDischargePortId = port.Entity.PortIdentifier;
                    NextDischargePort = port.Entity.PortName;
                }
            }
            else
            {
                NextDischargePortId = null;
                NextDischargePort = null;
            }
        }

        private void LastPortLookupOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                // Same rule for the last port. Only an identifier with visible characters replaces
                // the stored pair.
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    LastPortId = port.Entity.PortIdentifier;
                    LastPort = port.Entity.PortName;
                }
            }
            else
            {
                LastPortId = null;
                LastPort = null;
            }
        }

        private void LastDischargePortLookupOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                // Same rule for the last discharge port. Clearing it also removes the lower bound
                // used by the arrival date rule.
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    LastDischargePortId = port.Entity.PortIdentifier;
                    LastDischargePort = port.Entity.PortName;
                }
            }
            else
            {
                LastDischargePortId = null;
                LastDischargePort = null;
            }
        }

        /// <summary>
        /// PortToNotifyId is the field the "From port" rule checks, so clearing this lookup makes
        /// that rule fail.
        /// </summary>
        private void PortToNotifyLookupOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PortToNotifyId = port.Entity.PortIdentifier;
                    PortToNotify = port.Entity.PortName;
                }
            }
            else
            {
                PortToNotifyId = null;
                PortToNotify = null;
            }
        }


        /// <summary>
        /// Both constructors call this once, so every instance registers its rules exactly once,
        /// after the base constructor has attached the entity.
        /// </summary>
        private void OnInitialised()
        {
            AddValidation();
        }

        /// <summary>
        /// Arrival is checked against both neighbours, and each neighbour is checked against
        /// arrival. An invalid pair is therefore reported on both fields.
        /// </summary>
        private void AddValidation()
        {
            // A value made only of whitespace counts as blank, so "   " fails this rule.
            AddPropertyValidation(() => Location, () =>
            {
                if (string.IsNullOrWhiteSpace(Location))
                    return "Berth cannot be blank";
                return null;
            });

            // The rule checks the Id half only. A port name with no Id still fails, which is why
            // the handlers always set both.
            AddPropertyValidation(() => PortToNotifyId, () =>
            {
                if (string.IsNullOrWhiteSpace(PortToNotifyId))
                    return "From port cannot be blank.";
                return null;
            });

            // Only AgencyId is checked. Name, address and email may be empty as long as an Id is
            // present.
            AddPropertyValidation(() => AgencyId, () =>
            {
                if (string.IsNullOrWhiteSpace(AgencyId))
                    return "Select valid port agency";
                return null;
            });

            // Keyed to ArrivalDate, which the arrival setter re-notifies on each change. Both
            // comparisons are strict, so an arrival exactly equal to last discharge or to
            // departure passes.
            AddPropertyValidation(() => ArrivalDate, () =>
            {
                if (!ArrivalDateTime.HasValue)
                    return "Arrival date is mandatory.";

                // Each bound is checked only when its own date is set. With no last discharge
                // date, any arrival passes this check.
                if (LastDischargeDatetime.HasValue && ArrivalDateTime < LastDischargeDatetime)
                    return "Arrival date cannot be less than last discharge date";

                // The comparison includes the time of day. For example, arrival on 10 March at
                // 12:00 with departure on 10 March at 08:00 fails this check.
                if (DepartureDateTime.HasValue && ArrivalDateTime > DepartureDateTime)
                    return "Arrival date cannot be more than departure date";

                return null;
            });

            // Only presence is checked here. The ordering errors are reported on ArrivalDate, so
            // the time picker never shows them.
            AddPropertyValidation(() => ArrivalTime, () =>
            {
                if (!ArrivalDateTime.HasValue)
                    return "Arrival time is mandatory.";
                return null;
            });
            
            AddPropertyValidation(() => NotificationDays, () =>
            {
                if (!NotificationDays.HasValue)
                    return "Prior notification days cannot be blank";
                
                // The accepted range is 1 to 365 inclusive. For example, 0 and 366 are rejected
                // and 365 is accepted.
                if (NotificationDays <= 0)
                    return "Prior notification days cannot be less than or equal to zero";
                
                // Reached only once the value is known to be at least 1. For example, 400 fails
                // here while 365 passes.
                if (NotificationDays > 365)
                    return "Prior notification days cannot be more than 365 days.";

                return null;
            });

            AddPropertyValidation(() => LastDischargeDatetime, () =>
            {
                // A lifted comparison with a null ArrivalDateTime is false. When arrival is empty,
                // only the arrival rule reports an error.
                if (LastDischargeDatetime.HasValue && LastDischargeDatetime > ArrivalDateTime)
                    return "Last discharge date cannot be more than arrival date";

                // For example, a last discharge at 09:00 with arrival at 08:00 on the same day
                // fails. Equal times pass.
                return null;
            });

            AddPropertyValidation(() => DepartureDateTime, () =>
            {
                // Strict comparison, so a departure equal to arrival passes. A null departure
                // passes as well, because the rule has nothing to compare.
                if (DepartureDateTime.HasValue && DepartureDateTime < ArrivalDateTime)
                    return "Departure date cannot be less than arrival date";

                return null;
            });
        }

        /// <summary>
        /// Each port lookup is cleaned up, then set to null through its property, which raises
        /// change notification so bound controls let go of it.
        /// </summary>
        public override void Cleanup()
        {
            if (PortToNotifyLookup != null)
            {
                PortToNotifyLookup.Cleanup();
                PortToNotifyLookup = null;
            }

            if (LastPortLookup != null)
            {
                LastPortLookup.Cleanup();
                LastPortLookup = null;
            }

            if (NextDischargePortLookup != null)
            {
                NextDischargePortLookup.Cleanup();
                NextDischargePortLookup = null;
            }

            if (LastDischargePortLookup != null)
            {
                LastDischargePortLookup.Cleanup();
                LastDischargePortLookup = null;
            }

            if (NextPortLookup != null)
            {
                NextPortLookup.Cleanup();
                NextPortLookup = null;
            }

            // Unlike the port lookups, the agency lookup is not set to null after cleanup.
            if (PortAgencyLookup != null)
            {
                PortAgencyLookup.Cleanup();
            }

            // Runs only after all the lookups have been cleaned up.
            base.Cleanup();
        }

        /// <summary>
        /// Called only from the ArrivalDateTime setter when the value really changed, so both
        /// pickers re-read the shared value together.
        /// </summary>
        private void OnArrivalDateTimeChanged()
        {
            RaisePropertyChanged(() => ArrivalDate);
            RaisePropertyChanged(() => ArrivalTime);
        }

        /// <summary>
        /// The lookup setters have no equality check and always notify. Assigning null during
        /// Cleanup is still reported to bindings.
        /// </summary>
        public PortLookupControlViewModel PortToNotifyLookup
        {
            get { return _portToNotifyLookup; }
            set
            {
                _portToNotifyLookup = value;
                RaisePropertyChanged(() => PortToNotifyLookup);
            }
        }

        public PortLookupControlViewModel LastDischargePortLookup
        {
            get { return _lastDischargePortLookup; }
            set
            {
                _lastDischargePortLookup = value;
                RaisePropertyChanged(() => LastDischargePortLookup);
            }
        }

        public PortLookupControlViewModel LastPortLookup
        {
            get { return _lastPortLookup; }
            set
            {
                _lastPortLookup = value;
                RaisePropertyChanged(() => LastPortLookup);
            }
        }

        public PortLookupControlViewModel NextDischargePortLookup
        {
            get { return _nextDischargePortLookup; }
            set
            {
                _nextDischargePortLookup = value;
                RaisePropertyChanged(() => NextDischargePortLookup);
            }
        }

        public PortLookupControlViewModel NextPortLookup
        {
            get { return _nextPortLookup; }
            set
            {
                _nextPortLookup = value;
                RaisePropertyChanged(() => NextPortLookup);
            }
        }

        public CompanyLookupControlViewModel PortAgencyLookup
        {
            get { return _portAgencyLookup; }
            set
            {
                _portAgencyLookup = value;
                RaisePropertyChanged(() => PortAgencyLookup);
            }
        }

        /// <summary>
        /// object.Equals on strings is an ordinal comparison, so a change in case alone, such as
        /// "abc" to "ABC", counts as a change and marks the wrapper dirty.
        /// </summary>
        public string LastDischargePort
        {
            get { return Entity != null ? Entity.LastDischargePort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastDischargePort, value))
                    {
                        Entity.LastDischargePort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastDischargePort);
                }
            }
        }

        /// <summary>
        /// No trimming happens here, unlike Location on AdvancedNotificationsRequestViewModel. A
        /// whitespace-only value is stored as typed and then fails the Berth rule.
        /// </summary>
        public string Location
        {
            get { return Entity != null ? Entity.Location : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Location);
                }
            }
        }

        public string PortToNotify
        {
            get { return Entity != null ? Entity.PortToNotify : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortToNotify, value))
                    {
                        Entity.PortToNotify = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortToNotify);
                }
            }
        }

        public string AgencyAddress
        {
            get { return Entity != null ? Entity.AgencyAddress : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgencyAddress, value))
                    {
                        Entity.AgencyAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AgencyAddress);
                }
            }
        }

        public string AgencyEmail
        {
            get { return Entity != null ? Entity.AgencyEmail : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgencyEmail, value))
                    {
                        Entity.AgencyEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AgencyEmail);
                }
            }
        }

        /// <summary>
        /// The agency callback writes through this setter, and AddValidation checks the value
        /// stored here.
        /// </summary>
        public string AgencyId
        {
            get { return Entity != null ? Entity.AgencyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgencyId, value))
                    {
                        Entity.AgencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AgencyId);
                }
            }
        }

        public string AgencyName
        {
            get { return Entity != null ? Entity.AgencyName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgencyName, value))
                    {
                        Entity.AgencyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AgencyName);
                }
            }
        }

        /// <summary>
        /// Written by the last discharge port callback together with LastDischargePort.
        /// </summary>
        public string LastDischargePortId
        {
            get { return Entity != null ? Entity.LastDischargePortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastDischargePortId, value))
                    {
                        Entity.LastDischargePortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastDischargePortId);
                }
            }
        }

        public string LastPort
        {
            get { return Entity != null ? Entity.LastPort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPort, value))
                    {
                        Entity.LastPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastPort);
                }
            }
        }

        public string NextDischargePort
        {
            get { return Entity != null ? Entity.NextDischargePort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextDischargePort, value))
                    {
                        Entity.NextDischargePort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextDischargePort);
                }
            }
        }

        public string NextPort
        {
            get { return Entity != null ? Entity.NextPort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextPort, value))
                    {
                        Entity.NextPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextPort);
                }
            }
        }

        /// <summary>
        /// Written by the PortToNotify lookup callback and checked by the "From port" rule.
        /// </summary>
        public string PortToNotifyId
        {
            get { return Entity != null ? Entity.PortToNotifyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortToNotifyId, value))
                    {
                        Entity.PortToNotifyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortToNotifyId);
                }
            }
        }

        public string LastPortId
        {
            get { return Entity != null ? Entity.LastPortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPortId, value))
                    {
                        Entity.LastPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastPortId);
                }
            }
        }

        public string NextPortId
        {
            get { return Entity != null ? Entity.NextPortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextPortId, value))
                    {
                        Entity.NextPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextPortId);
                }
            }
        }

        public string NextDischargePortId
        {
            get { return Entity != null ? Entity.NextDischargePortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextDischargePortId, value))
                    {
                        Entity.NextDischargePortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextDischargePortId);
                }
            }
        }

        /// <summary>
        /// Date part of ArrivalDateTime for the date picker; assigning it sets the whole value.
        /// </summary>
        public DateTime? ArrivalDate
        {
            get { return ArrivalDateTime; }
            set { ArrivalDateTime = value; }
        }

        /// <summary>
        /// Time part of ArrivalDateTime for the time picker; assigning it sets the whole value.
        /// </summary>
        public DateTime? ArrivalTime
        {
            get { return ArrivalDateTime; }
            set { ArrivalDateTime = value; }
        }
        /// <summary>
        /// Same pass-through pattern using the static Equals. Setting the same value again only
        /// raises notification.
        /// </summary>
        public string CertifiedById
        {
            get { return Entity == null ? default(string) : Entity.CertifiedById; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertifiedById, value))
                    {
                        Entity.CertifiedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertifiedById);
                }
            }
        }

        public string CertifierFirstName
        {
            get { return Entity == null ? default(string) : Entity.CertifierFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertifierFirstName, value))
                    {
                        Entity.CertifierFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertifierFirstName);
                }
            }
        }

        public string CertifierLastName
        {
            get { return Entity == null ? default(string) : Entity.CertifierLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertifierLastName, value))
                    {
                        Entity.CertifierLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertifierLastName);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity with the same dirty and notify behaviour as the other
        /// properties.
        /// </summary>
        public string EnnId
        {
            get { return Entity == null ? default(string) : Entity.EnnId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnnId, value))
                    {
                        Entity.EnnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnnId);
                }
            }
        }

        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Starts from a new, empty AdvancedNotificationDetail, so the setters have an entity to
        /// write to. isStartMarkingDirty is passed straight to the base.
        /// </summary>
        public AdvancedNotificationDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new AdvancedNotificationDetail(), context, true, isStartMarkingDirty, true)
        {
            // Registered after the base constructor has run, so the rule lambdas read from an
            // attached entity.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity using the base class's two-argument constructor.
        /// InitialiseLookups can then preselect from the values this entity already holds.
        /// </summary>
        public AdvancedNotificationDetailViewModel(AdvancedNotificationDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
