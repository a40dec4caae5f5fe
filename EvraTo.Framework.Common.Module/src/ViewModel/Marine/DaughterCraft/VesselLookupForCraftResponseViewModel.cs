/*
 * Wraps a VesselLookupForCraftResponse and exposes each of its fields through change-tracked
 * properties, plus a read-only Display label. Setters forward to the entity in a fixed order:
 * changing hook, value comparison, then a write with a conditional dirty mark and a changed hook,
 * and finally a change notice. Display is computed on each read from VesselId, AccountingCompanyId
 * and VesselName and is never stored. Only the constructor that creates a new response calls
 * OnCreated and OnInitialised; the ones that wrap an existing response run no setup of their own.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.DryDocking;

using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    #region Public Class VesselLookupForCraftResponseViewModel

    public partial class VesselLookupForCraftResponseViewModel : BaseEntityWrapper<VesselLookupForCraftResponse>
        {
        /// <summary>
        /// This wraps an existing response, passing false as the third base argument and a fifth
        /// argument of true. The body is empty, so OnInitialised does not run for a response
        /// wrapped this way.
        /// </summary>
        public VesselLookupForCraftResponseViewModel(VesselLookupForCraftResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// This chains to the overload above and passes true for isStartMarkingDirty.
        /// </summary>
        public VesselLookupForCraftResponseViewModel(VesselLookupForCraftResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Public Properties

                /// <summary>
                /// Every wrapped field follows one pattern: with no Entity the getter yields null
                /// or the type default and the setter does nothing at all, not even raise a change
                /// notice.
                /// </summary>
                public string VesselId
                {
                    // The getter reads straight from the entity with no cache, so a change made on
                    // the entity directly shows on the next read, although no notice is raised for
                    // it.
                    get { return Entity != null ? Entity.VesselId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            // The changing hook may rewrite the incoming value by reference, so
                            // the equality test below compares the adjusted value, not the
                            // caller's.
                            OnVesselIdChanging(ref value);

                            // Only a real change is written to the entity, marks dirty and runs
                            // the changed hook, so rebinding the same value never dirties the
                            // record.
                            if (!object.Equals(Entity.VesselId, value))
                            {
                                // The write comes before the dirty mark and the changed hook, so
                                // both of them see the entity already holding the new id.
                                Entity.VesselId = value;
                                // Whether this marks the wrapper dirty depends on the
                                // isStartMarkingDirty flag given to the constructor.
                                AddConditionalIsDirty();
                                
                                // Display depends on VesselId, but only VesselId is announced
                                // here. A view bound to Display learns of the new id only if
                                // something else raises a Display notice.
                                OnVesselIdChanged();
                            }

                            // The change notice is raised even when the value was equal, so
                            // bindings are refreshed after the changing hook has coerced the
                            // value.
                            RaisePropertyChanged(() => VesselId);
                        }
                    }
                }
                    
                public string VesselName
                {
                    get { return Entity != null ? Entity.VesselName: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVesselNameChanging(ref value);

                            if (!object.Equals(Entity.VesselName, value))
                            {
                                Entity.VesselName = value;
                                AddConditionalIsDirty();
                                
                                OnVesselNameChanged();
                            }

                            // The notice names only VesselName. Display, which includes this
                            // value, is not announced again by this setter.
                            RaisePropertyChanged(() => VesselName);
                        }
                    }
                }
                    
                public string AccountingCompanyId
                {
                    get { return Entity != null ? Entity.AccountingCompanyId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnAccountingCompanyIdChanging(ref value);

                            if (!object.Equals(Entity.AccountingCompanyId, value))
                            {
                                Entity.AccountingCompanyId = value;
                                AddConditionalIsDirty();
                                
                                OnAccountingCompanyIdChanged();
                            }

                            // As with VesselName, Display includes this value but is not announced
                            // again here. For company "C1" and vessel "V1", Display reads "C1 -
                            // V1" once VesselId is not blank.
                            RaisePropertyChanged(() => AccountingCompanyId);
                        }
                    }
                }
                    
                public DateTime? ManagementStartDate
                {
                    // A nullable date with no Entity reads as null, the same as an unset date.
                    get { return Entity != null ? Entity.ManagementStartDate: default(DateTime?); }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnManagementStartDateChanging(ref value);

                            // DateTime values compare by ticks, so any difference in the time of
                            // day counts as a change. Going from null to a date, or from a date to
                            // null, is also a change.
                            if (!object.Equals(Entity.ManagementStartDate, value))
                            {
                                Entity.ManagementStartDate = value;
                                AddConditionalIsDirty();
                                
                                OnManagementStartDateChanged();
                            }

                            RaisePropertyChanged(() => ManagementStartDate);
                        }
                    }
                }
                    
                public DateTime? ManagementEndDate
                {
                    get { return Entity != null ? Entity.ManagementEndDate: default(DateTime?); }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnManagementEndDateChanging(ref value);

                            // The end date is stored on its own; this setter never reads
                            // ManagementStartDate.
                            if (!object.Equals(Entity.ManagementEndDate, value))
                            {
                                Entity.ManagementEndDate = value;
                                AddConditionalIsDirty();
                                
                                OnManagementEndDateChanged();
                            }

                            RaisePropertyChanged(() => ManagementEndDate);
                        }
                    }
                }
                    
                public string VesselManagementId
                {
                    get { return Entity != null ? Entity.VesselManagementId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVesselManagementIdChanging(ref value);

                            if (!object.Equals(Entity.VesselManagementId, value))
                            {
                                Entity.VesselManagementId = value;
                                AddConditionalIsDirty();
                                
                                OnVesselManagementIdChanged();
                            }

                            RaisePropertyChanged(() => VesselManagementId);
                        }
                    }
                }
                    
                public string VesselManagementOfficeTypeDescription
                {
                    get { return Entity != null ? Entity.VesselManagementOfficeTypeDescription: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVesselManagementOfficeTypeDescriptionChanging(ref value);

                            if (!object.Equals(Entity.VesselManagementOfficeTypeDescription, value))
                            {
                                Entity.VesselManagementOfficeTypeDescription = value;
                                AddConditionalIsDirty();
                                
                                OnVesselManagementOfficeTypeDescriptionChanged();
                            }

                            RaisePropertyChanged(() => VesselManagementOfficeTypeDescription);
                        }
                    }
                }
                    
                public string TechnicalOfficeId
                {
                    get { return Entity != null ? Entity.TechnicalOfficeId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnTechnicalOfficeIdChanging(ref value);

                            // Both office fields are plain strings copied to the entity as given;
                            // nothing here checks one against the other.
                            if (!object.Equals(Entity.TechnicalOfficeId, value))
                            {
                                Entity.TechnicalOfficeId = value;
                                AddConditionalIsDirty();
                                
                                OnTechnicalOfficeIdChanged();
                            }

                            RaisePropertyChanged(() => TechnicalOfficeId);
                        }
                    }
                }
                    
                public string ResponsibleOffice
                {
                    get { return Entity != null ? Entity.ResponsibleOffice: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnResponsibleOfficeChanging(ref value);

                            if (!object.Equals(Entity.ResponsibleOffice, value))
                            {
                                Entity.ResponsibleOffice = value;
                                AddConditionalIsDirty();
                                
                                OnResponsibleOfficeChanged();
                            }

                            RaisePropertyChanged(() => ResponsibleOffice);
                        }
                    }
                }
                    
                public string VesselType
                {
                    get { return Entity != null ? Entity.VesselType: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVesselTypeChanging(ref value);

                            // VesselType and VtyId are separate entity fields. Setting one leaves
                            // the other as it was, so the two can hold unrelated values.
                            if (!object.Equals(Entity.VesselType, value))
                            {
                                Entity.VesselType = value;
                                AddConditionalIsDirty();
                                
                                OnVesselTypeChanged();
                            }

                            RaisePropertyChanged(() => VesselType);
                        }
                    }
                }
                    
                public string VtyId
                {
                    get { return Entity != null ? Entity.VtyId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVtyIdChanging(ref value);

                            if (!object.Equals(Entity.VtyId, value))
                            {
                                Entity.VtyId = value;
                                AddConditionalIsDirty();
                                
                                OnVtyIdChanged();
                            }

                            RaisePropertyChanged(() => VtyId);
                        }
                    }
                }

                /// <summary>
                /// Text for the vessel picker, built from the company and vessel name.
                /// </summary>
                public string Display 
                {
                    // Display has no setter and no backing field, so it is rebuilt from the
                    // current entity values on every read.
                    get 
                    {
                        // The check is on VesselId, yet the text shows AccountingCompanyId and
                        // VesselName; a row with an id but no name shows as "C1 - " for company
                        // "C1", and a row without an id shows an empty string.
                        return (Entity != null && !string.IsNullOrWhiteSpace(VesselId)) 
                            ? $"{AccountingCompanyId} - {VesselName}" : "";
                    }
                }

        #endregion

        #region Constructors

                /// <summary>
                /// Wraps a fresh empty response and passes true to the base, as the other
                /// new-record constructors do; OnCreated runs before OnInitialised.
                /// </summary>
                public VesselLookupForCraftResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new VesselLookupForCraftResponse(), context, true, isStartMarkingDirty)
                {
                    // Only this constructor calls OnCreated and OnInitialised; the constructors
                    // that wrap an existing response call neither.
                    OnCreated();

                    OnInitialised();
                }

        #endregion
            /// <summary>
            /// There is one hook pair for each property. A partial method with no implementing
            /// declaration compiles to nothing, and so do its calls in the setters above, arguments
            /// included.
            /// </summary>
            partial void OnVesselIdChanging(ref string value);
            partial void OnVesselIdChanged();
            partial void OnVesselNameChanging(ref string value);
            partial void OnVesselNameChanged();
            partial void OnAccountingCompanyIdChanging(ref string value);
            partial void OnAccountingCompanyIdChanged();
            /// <summary>
            /// The date hooks receive a DateTime? by ref, so an implementation may clear a date to
            /// null or adjust it before the comparison.
            /// </summary>
            partial void OnManagementStartDateChanging(ref DateTime? value);
            partial void OnManagementStartDateChanged();
            partial void OnManagementEndDateChanging(ref DateTime? value);
            partial void OnManagementEndDateChanged();
            partial void OnVesselManagementIdChanging(ref string value);
            partial void OnVesselManagementIdChanged();
            partial void OnVesselManagementOfficeTypeDescriptionChanging(ref string value);
            partial void OnVesselManagementOfficeTypeDescriptionChanged();
            partial void OnTechnicalOfficeIdChanging(ref string value);
            partial void OnTechnicalOfficeIdChanged();
            partial void OnResponsibleOfficeChanging(ref string value);
            partial void OnResponsibleOfficeChanged();
            partial void OnVesselTypeChanging(ref string value);
            partial void OnVesselTypeChanged();
            /// <summary>
            /// The last pair serves VtyId. Display has no hooks because it is read-only and
            /// bypasses the setter steps.
            /// </summary>
            partial void OnVtyIdChanging(ref string value);
            partial void OnVtyIdChanged();
        }

    #endregion
    }
