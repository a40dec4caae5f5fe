/*
 * Wraps a LinkedOrdersCertificateResponse entity for data binding and lets a row open the matching
 * vessel certificate in the certificates module. Each stored property reads straight from the
 * wrapped entity. Each one writes back through the same sequence: a Changing hook that may rewrite
 * the value, an equality check, the store, AddConditionalIsDirty and a Changed hook, then a change
 * notification. A few read-only values are derived from those fields: a display name, a permanence
 * flag and a survey-window text built once in one constructor. The command checks for a vessel id,
 * then navigates with a start parameter that names the vessel and the vessel certificate to
 * select.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    public partial class LinkedOrdersCertificateResponseViewModel : BaseEntityWrapper<LinkedOrdersCertificateResponse>
    {
        /// <summary>
        /// Wraps an existing entity, passing false where the other constructor passes true. It
        /// calls neither OnCreated nor OnInitialised, so WindowFormattedString stays null for
        /// objects built this way.
        /// </summary>
        public LinkedOrdersCertificateResponseViewModel(LinkedOrdersCertificateResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Members
        /// <summary>
        /// Backing field for the command, filled on its first read and reused afterwards.
        /// </summary>
        private RelayCommand _viewCertificateDetailsCommand;
        /// <summary>
        /// Assigned only from OnInitialised through the private setter.
        /// </summary>
        private string _windowFormattedString;
        #endregion
        #region Properties

        /// <summary>
        /// Every stored property below follows one pattern. With no entity, a read yields the
        /// type's default and a write is ignored without any notification. Otherwise the write goes
        /// to the entity, and dirty marking happens only when the value differs.
        /// </summary>
        public String CertificateId
        {
            get { return Entity != null ? Entity.CertificateId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnCertificateIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so clearing an already empty field
                    // neither writes to the entity nor marks it dirty.
                    if (!object.Equals(Entity.CertificateId, value))
                    {
                        Entity.CertificateId = value;
                        AddConditionalIsDirty();
                        OnCertificateIdChanged();
                    }
                    // Raised outside the equality check, so writing the same value still refreshes
                    // bindings, including a value the Changing hook altered.
                    RaisePropertyChanged(() => CertificateId);
                }
            }
        }

        public String VesselCertificateId
        {
            get { return Entity != null ? Entity.VesselCertificateId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnVesselCertificateIdChanging(ref value);
                    if (!object.Equals(Entity.VesselCertificateId, value))
                    {
                        Entity.VesselCertificateId = value;
                        AddConditionalIsDirty();
                        OnVesselCertificateIdChanged();
                    }
                    RaisePropertyChanged(() => VesselCertificateId);
                }
            }
        }

        public String Name
        {
            get { return Entity != null ? Entity.Name : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnNameChanging(ref value);
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                        OnNameChanged();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public String Annotation
        {
            get { return Entity != null ? Entity.Annotation : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnAnnotationChanging(ref value);
                    if (!object.Equals(Entity.Annotation, value))
                    {
                        Entity.Annotation = value;
                        AddConditionalIsDirty();
                        OnAnnotationChanged();
                    }
                    RaisePropertyChanged(() => Annotation);
                }
            }
        }

        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// For nullable dates, object.Equals compares the boxed values, so an identical timestamp
        /// counts as unchanged and null equals null.
        /// </summary>
        public DateTime? DateFrom
        {
            get { return Entity != null ? Entity.DateFrom : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnDateFromChanging(ref value);
                    if (!object.Equals(Entity.DateFrom, value))
                    {
                        Entity.DateFrom = value;
                        AddConditionalIsDirty();
                        OnDateFromChanged();
                    }
                    RaisePropertyChanged(() => DateFrom);
                }
            }
        }

        public DateTime? DateTo
        {
            get { return Entity != null ? Entity.DateTo : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnDateToChanging(ref value);
                    if (!object.Equals(Entity.DateTo, value))
                    {
                        Entity.DateTo = value;
                        AddConditionalIsDirty();
                        OnDateToChanged();
                    }
                    RaisePropertyChanged(() => DateTo);
                }
            }
        }

        public String CertificateNumber
        {
            get { return Entity != null ? Entity.CertificateNumber : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnCertificateNumberChanging(ref value);
                    if (!object.Equals(Entity.CertificateNumber, value))
                    {
                        Entity.CertificateNumber = value;
                        AddConditionalIsDirty();
                        OnCertificateNumberChanged();
                    }
                    RaisePropertyChanged(() => CertificateNumber);
                }
            }
        }

        /// <summary>
        /// OnInitialised shows this value with a leading minus only when it is positive; null, zero
        /// and negatives all render as a bare dash.
        /// </summary>
        public Int32? WindowBeforeExpiry
        {
            get { return Entity != null ? Entity.WindowBeforeExpiry : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnWindowBeforeExpiryChanging(ref value);
                    if (!object.Equals(Entity.WindowBeforeExpiry, value))
                    {
                        Entity.WindowBeforeExpiry = value;
                        AddConditionalIsDirty();
                        OnWindowBeforeExpiryChanged();
                    }
                    RaisePropertyChanged(() => WindowBeforeExpiry);
                }
            }
        }

        public Int32? WindowAfterExpiry
        {
            get { return Entity != null ? Entity.WindowAfterExpiry : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnWindowAfterExpiryChanging(ref value);
                    if (!object.Equals(Entity.WindowAfterExpiry, value))
                    {
                        Entity.WindowAfterExpiry = value;
                        AddConditionalIsDirty();
                        OnWindowAfterExpiryChanged();
                    }
                    RaisePropertyChanged(() => WindowAfterExpiry);
                }
            }
        }

        public String CertificateType
        {
            get { return Entity != null ? Entity.CertificateType : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnCertificateTypeChanging(ref value);
                    if (!object.Equals(Entity.CertificateType, value))
                    {
                        Entity.CertificateType = value;
                        AddConditionalIsDirty();
                        OnCertificateTypeChanged();
                    }
                    RaisePropertyChanged(() => CertificateType);
                }
            }
        }

        public String CertificateImpact
        {
            get { return Entity != null ? Entity.CertificateImpact : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnCertificateImpactChanging(ref value);
                    if (!object.Equals(Entity.CertificateImpact, value))
                    {
                        Entity.CertificateImpact = value;
                        AddConditionalIsDirty();
                        OnCertificateImpactChanged();
                    }
                    RaisePropertyChanged(() => CertificateImpact);
                }
            }
        }

        public String VesselCertificateLogId
        {
            get { return Entity != null ? Entity.VesselCertificateLogId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnVesselCertificateLogIdChanging(ref value);
                    if (!object.Equals(Entity.VesselCertificateLogId, value))
                    {
                        Entity.VesselCertificateLogId = value;
                        AddConditionalIsDirty();
                        OnVesselCertificateLogIdChanged();
                    }
                    RaisePropertyChanged(() => VesselCertificateLogId);
                }
            }
        }
        /// <summary>
        /// Computed on each read. Name "Load Line" with Annotation "Interim" gives "Load Line -
        /// Interim". A null or whitespace-only Annotation gives Name alone, and a null Name with an
        /// annotation gives " - Interim", because string concatenation treats null as empty.
        /// </summary>
        public string CertificateFullName => 
            Name +
            (!string.IsNullOrWhiteSpace(Annotation)
                ? " - " + Annotation
                : "");
        /// <summary>
        /// True when either date is missing, so a certificate with only a start date counts as
        /// permanent. It is computed on each read and has no change notification of its own.
        /// </summary>
        public bool IsPermanent => DateFrom == null || DateTo == null;
        /// <summary>
        /// Gets the survey window around the expiry, for example "-30 / +15".
        /// </summary>
        public string WindowFormattedString
        {
            get { return _windowFormattedString; }
            // Set stores the text and raises a change notification for this property.
            private set { Set(() => WindowFormattedString, ref _windowFormattedString, value); }
        }

        /// <summary>
        /// Created on first read and cached, so every binding shares one command instance, with
        /// CanViewCertificateDetails as its can-execute check.
        /// </summary>
        public RelayCommand ViewCertificateDetailsCommand => _viewCertificateDetailsCommand ?? (_viewCertificateDetailsCommand = new RelayCommand(ViewCertificateDetails, CanViewCertificateDetails));
        #endregion
        #region Constructor
        /// <summary>
        /// Starts from a fresh, empty entity, then runs the OnCreated hook and builds the window
        /// text.
        /// </summary>
        public LinkedOrdersCertificateResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedOrdersCertificateResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so anything it puts on the entity is already in place when
            // OnInitialised reads the two windows.
            OnCreated();
            OnInitialised();
        }

        private void OnInitialised()
        {
            // A lifted comparison with null is false, so null and non-positive windows behave
            // alike. Before 30 and after 15 gives "-30 / +15". Before 30 with after null gives
            // "-30 / -". Before null with after 15 gives " - / +15", with a leading space. When
            // neither is positive the text is empty.
            WindowFormattedString = WindowBeforeExpiry > 0 || WindowAfterExpiry > 0 ? (WindowBeforeExpiry > 0 ? "-" + WindowBeforeExpiry : " -") + (WindowAfterExpiry > 0 ? " / +" + WindowAfterExpiry : " / -") : "";
        }
        #endregion
        #region Methods
        /// <summary>
        /// The certificate opens for a row with a vessel.
        /// </summary>
        private bool CanViewCertificateDetails()
        {
            // Whitespace-only ids count as missing, so the command stays unavailable for such rows
            // as well as for null ones.
            return !string.IsNullOrWhiteSpace(VesselId);
        }

        private void ViewCertificateDetails()
        {
            // Filter is filled by a nested initializer without new, which assigns UserMenuItem
            // onto the Filter object that the parameter's constructor already holds. That line
            // would throw if Filter were null. The vessel goes in as a menu item of type Vessel,
            // and PortParameters carries the vessel certificate id to select.
            CertificatesStartParameter parameters = new CertificatesStartParameter
            {
                Filter =
                {
                    UserMenuItem = new UserMenuItem
                    {
                        Identifier = VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    }
                },
                IsFromPortPlanning = true,
                IsFromOrders = true,
                PortParameters = new PortPlanningParamters
                {
                    SelectedCertificateId = VesselCertificateId
                }
            };

            // Navigation goes through the shared VMService module navigation; this method reads no
            // result from the call.
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameters);

        }
        #endregion
        /// <summary>
        /// Hooks called by the setters above. A Changing hook gets the incoming value by ref and
        /// may replace it before the equality check, while a Changed hook runs only after a real
        /// change has been stored. A partial method that has no body anywhere in the class is a
        /// call that does nothing.
        /// </summary>
        partial void OnCertificateIdChanging(ref String value);
        partial void OnCertificateIdChanged();
        partial void OnVesselCertificateIdChanging(ref String value);
        partial void OnVesselCertificateIdChanged();
        partial void OnNameChanging(ref String value);
        partial void OnNameChanged();
        partial void OnAnnotationChanging(ref String value);
        partial void OnAnnotationChanged();
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnDateFromChanging(ref DateTime? value);
        partial void OnDateFromChanged();
        partial void OnDateToChanging(ref DateTime? value);
        partial void OnDateToChanged();
        partial void OnCertificateNumberChanging(ref String value);
        partial void OnCertificateNumberChanged();
        partial void OnWindowBeforeExpiryChanging(ref Int32? value);
        partial void OnWindowBeforeExpiryChanged();
        partial void OnWindowAfterExpiryChanging(ref Int32? value);
        partial void OnWindowAfterExpiryChanged();
        partial void OnCertificateTypeChanging(ref String value);
        partial void OnCertificateTypeChanged();
        partial void OnCertificateImpactChanging(ref String value);
        partial void OnCertificateImpactChanged();
        partial void OnVesselCertificateLogIdChanging(ref String value);
        partial void OnVesselCertificateLogIdChanged();
    }
}
