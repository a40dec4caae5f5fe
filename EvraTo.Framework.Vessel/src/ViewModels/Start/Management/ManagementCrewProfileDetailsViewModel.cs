/*
 * Read-only crew profile view of one vessel management record, plus two vessel configuration flags
 * that decide whether the payment card and communications tabs are shown. Construction starts a
 * refresh at once, without the caller awaiting it, that runs the crew profile load and the
 * configuration load concurrently under one cancellation token. The crew profile response is
 * wrapped in a VesselCrewProfileResponseViewModel. The string properties derive comma-separated
 * summaries from its currency and transaction type lists, so they are re-announced after each
 * load. Cleanup releases the wrapper and also the management detail handed in by the caller.
 */
using CefSharp.DevTools.CacheStorage;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    /// <summary>
    /// The Management Crew Profile Setup
    /// </summary>
    public class ManagementCrewProfileDetailsViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Supplied by the caller and read for the vessel and management ids; Cleanup here cleans
        /// it up, so the caller must not use it afterwards.
        /// </summary>
        private VesselManagementDetailViewModel _selectedVesselManagementDetail;

        /// <summary>
        /// Backing field read directly by the derived string properties and by the PaymentLimit and
        /// EditTravelDays computation.
        /// </summary>
        private VesselCrewProfileResponseViewModel _crewProfileDetails;
        private bool _editTravelDays;
        private decimal _paymentLimit;

        /// <summary>
        /// The configuration is payment card
        /// </summary>
        private bool _isPaymentCardTabVisible = false;

        /// <summary>
        /// The configuration is communication
        /// </summary>
        private bool _isCommunicationsTabVisible = false;
        #endregion
        #region Properties
        public VesselCrewProfileResponseViewModel CrewProfileDetails
        {
            get { return _crewProfileDetails; }
            set
            {
                Set(() => CrewProfileDetails, ref _crewProfileDetails, value);
            }
        }

        /// <summary>
        /// Joins the Identifier of each cash account currency with ", "; for example, identifiers
        /// "A" and "B" give "A, B". Returns null when no profile is loaded or the list is null or
        /// empty. The next four properties follow the same rule for their own lists.
        /// </summary>
        public string CashAccount
        {
            get
            {
                if (_crewProfileDetails != null && _crewProfileDetails.CashAccountCurrency != null && _crewProfileDetails.CashAccountCurrency.Any())
                {
                    return string.Join(", ", _crewProfileDetails.CashAccountCurrency.Select(x => x.AttributeDetail.Identifier).ToList());
                }
                return null;
            }

        }

        public string SlopchestAccount
        {
            get
            {
                if (_crewProfileDetails != null && _crewProfileDetails.SlopchestAccountCurrency != null && _crewProfileDetails.SlopchestAccountCurrency.Any())
                {
                    return string.Join(", ", _crewProfileDetails.SlopchestAccountCurrency.Select(x => x.AttributeDetail.Identifier).ToList());
                }
                return null;
            }
        }

        public string WelfareAccount
        {
            get
            {
                if (_crewProfileDetails != null && _crewProfileDetails.WelfareAccountCurrency != null && _crewProfileDetails.WelfareAccountCurrency.Any())
                {
                    return string.Join(", ", _crewProfileDetails.WelfareAccountCurrency.Select(x => x.AttributeDetail.Identifier).ToList());
                }
                return null;
            }
        }

        public string PaymentCardAccount
        {
            get
            {
                if (_crewProfileDetails != null && _crewProfileDetails.PaymentCardAccountCurrency != null && _crewProfileDetails.PaymentCardAccountCurrency.Any())
                {
                    return string.Join(", ", _crewProfileDetails.PaymentCardAccountCurrency.Select(x => x.AttributeDetail.Identifier).ToList());
                }
                return null;
            }
        }

        public string CommunicationsAccount
        {
            get
            {
                if (_crewProfileDetails != null && _crewProfileDetails.CommunicationsAccountCurrency != null && _crewProfileDetails.CommunicationsAccountCurrency.Any())
                {
                    return string.Join(", ", _crewProfileDetails.CommunicationsAccountCurrency.Select(x => x.AttributeDetail.Identifier).ToList());
                }
                return null;
            }
        }

        /// <summary>
        /// Same joining rule, but uses each transaction type's AttributeValue instead of its
        /// Identifier.
        /// </summary>
        public string TransactionType
        {
            get
            {
                if (_crewProfileDetails != null && _crewProfileDetails.TransactionTypes != null && _crewProfileDetails.TransactionTypes.Any())
                {
                    return string.Join(", ", _crewProfileDetails.TransactionTypes.Select(x => x.AttributeDetail.AttributeValue).ToList());
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets if the travel days field is editable or read only
        /// </summary>
        public bool EditTravelDays
        {
            get { return _editTravelDays; }
            set { Set(() => EditTravelDays, ref _editTravelDays, value); }
        }

        /// <summary>
        /// Gets or sets the payment limit
        /// </summary>
        public decimal PaymentLimit
        {
            get { return _paymentLimit; }
            set
            {
                Set(() => PaymentLimit, ref _paymentLimit, value);
            }
        }

        /// <summary>
        /// Gets or sets if the payment card tab is visible
        /// </summary>
        public bool IsPaymentCardTabVisible
        {
            get { return _isPaymentCardTabVisible; }
            set
            {
                Set(() => IsPaymentCardTabVisible, ref _isPaymentCardTabVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets if the communications tab is visible
        /// </summary>
        public bool IsCommunicationsTabVisible
        {
            get { return _isCommunicationsTabVisible; }
            set
            {
                Set(() => IsCommunicationsTabVisible, ref _isCommunicationsTabVisible, value);
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Starts the load without awaiting it, so the properties fill in asynchronously after
        /// construction; selectedVesselManagementDetail must be non-null because both loads read
        /// its ids.
        /// </summary>
        public ManagementCrewProfileDetailsViewModel(INavigationContext navigationContext, VesselManagementDetailViewModel selectedVesselManagementDetail) : base(navigationContext)
        {
            _selectedVesselManagementDetail = selectedVesselManagementDetail;
            RefreshCrewProfileDetails();
        }

        #endregion
        #region Methods
        private async void RefreshCrewProfileDetails()
        {
            // Both loads receive the same token and run concurrently.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            await Task.WhenAll(GetCrewProfileList(token),
                 GetConfigurationDetails(token));
        }

        /// <summary>
        /// Gets the Managment Crew profile Details
        /// </summary>
        private async Task GetCrewProfileList(CancellationToken token)
        {
            // Identifies the profile by the selected detail's management id and vessel id.
            VesselCrewProfileRequest request = new VesselCrewProfileRequest()
            {
                VesselManagementId = _selectedVesselManagementDetail.VesselManagementId,
                VesselId = _selectedVesselManagementDetail.VesselId
            };
            // Remains null when the call is cancelled, which leaves any previously loaded profile
            // and derived values in place.
            VesselCrewProfileResponse response = null;
            AddIsBusy();
            try
            {
                if (request != null)
                {
                    response =
                    await VMService.DataService.SSMarineAPI.GetVesselManagementCrewProfileDetail(request, token);

                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
           
                if (response != null)
                {
                    // Replacing the wrapper changes what the computed properties return, and they
                    // have no setters, so each one is announced explicitly.
                    CrewProfileDetails = new VesselCrewProfileResponseViewModel(response, NavigationContext);
                    RaisePropertyChanged(() => CashAccount);

                    RaisePropertyChanged(() => SlopchestAccount);

                    RaisePropertyChanged(() => WelfareAccount);

                    RaisePropertyChanged(() => PaymentCardAccount);

                    RaisePropertyChanged(() => CommunicationsAccount);

                    RaisePropertyChanged(() => PaymentLimit);

                    RaisePropertyChanged(() => TransactionType);

                    // A missing limit attribute gives 0. Otherwise the Identifier text is
                    // converted with Convert.ToDecimal under the current culture; for example,
                    // "2500" gives 2500. Set raises its own notification only when the value
                    // differs.
                    PaymentLimit = _crewProfileDetails?.PaymentLimit == null ? Convert.ToDecimal(0) : Convert.ToDecimal(_crewProfileDetails.PaymentLimit.AttributeDetail.Identifier);

                    // False when the profile or its attribute is missing. Otherwise bool.Parse
                    // reads the Identifier, accepting "true" or "false" in any letter case and
                    // throwing FormatException for other text.
                    EditTravelDays = _crewProfileDetails != null && _crewProfileDetails.EditTravelDays != null && bool.Parse(_crewProfileDetails.EditTravelDays.AttributeDetail.Identifier);

                }
            


        }

        private async Task GetConfigurationDetails(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled call still reaches SetConfigurationDetails
            // and hides both tabs.
            List<VesselSpecificAttribute> saveRequest = new List<VesselSpecificAttribute>();
            // Only the payment card and communications configuration attributes are requested for
            // the vessel.
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>()
            {
                VesselSpecificAttributeType.ConfigPaymentCard,
                VesselSpecificAttributeType.ConfigCommunication,
            };

            AddIsBusy();
            try
            {
                saveRequest = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                {
                    VesselId = _selectedVesselManagementDetail.VesselId,
                    AttributeType = request
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            SetConfigurationDetails(saveRequest);
        }

        /// <summary>
        /// A tab is visible only when an attribute with the matching lookup code exists and its
        /// ValueBit is non-null; the value of the first match is used. For example, a
        /// ConfigPaymentCard entry with ValueBit true shows the payment card tab, while ValueBit
        /// null, no entry, or a null list hides it. The &amp;&amp; chain binds tighter than ?:, so
        /// the null checks guard the ValueBit.Value read.
        /// </summary>
        private void SetConfigurationDetails(List<VesselSpecificAttribute> response)
        {
            IsPaymentCardTabVisible = response != null && response.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigPaymentCard))
                && response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigPaymentCard)).ValueBit != null ?
                response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigPaymentCard)).ValueBit.Value : false;

            IsCommunicationsTabVisible = response != null && response.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigCommunication))
                 && response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigCommunication)).ValueBit != null ?
                 response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ConfigCommunication)).ValueBit.Value : false;
        }

        /// <summary>
        /// Cleans up the crew profile details and the selected management detail.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewProfileDetails != null)
            {
                _crewProfileDetails.Cleanup();
                // Once this is cleared, the derived account and transaction strings return null.
                _crewProfileDetails = null;
            }

            // The caller-supplied detail is cleaned up here as well, so ownership passes to this
            // view model at construction.
            if (_selectedVesselManagementDetail != null)
            {
                _selectedVesselManagementDetail.Cleanup();
                _selectedVesselManagementDetail = null;
            }

            base.Cleanup();
        }

        #endregion


    }
}
