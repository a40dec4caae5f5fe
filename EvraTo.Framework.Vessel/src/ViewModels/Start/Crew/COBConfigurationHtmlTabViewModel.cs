/*
 * Holds eight HTML message texts for one vessel and moves them between a list of vessel-specific
 * attributes and bindable string properties. Refresh keeps the incoming list and fills each
 * property from the attribute whose lookup code matches that message type.
 * SetConfigurationDetailsForSave works the other way: for each type it reuses the matching stored
 * attribute, or creates one when text is present, then writes the text or flags it deleted and
 * appends it to the caller's request. Every property setter calls the owner's dirty callback, and
 * Cleanup clears that callback, so no property may be set after Cleanup.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using VesselSpecificAttribute = EvraTo.Contracts.Custom.Common.VesselSpecificAttribute;
using VesselSpecificAttributeDetail = EvraTo.Contracts.Custom.Common.VesselSpecificAttributeDetail;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{

    /// <summary>
    /// A tab whose payload is the vessel's attribute list. Edits made here reach the stored
    /// attribute objects only when SetConfigurationDetailsForSave runs.
    /// </summary>
    public class COBConfigurationHtmlTabViewModel : TabItemViewModel<List<VesselSpecificAttribute>>
    {
        #region Variables

        /// <summary>
        /// Owner-supplied callback run on every property set. It is invoked without a null check,
        /// so it must be non-null from construction until Cleanup.
        /// </summary>
        private System.Action _addConditionalDirty;
        private bool _isInitialLoad;

        /// <summary>
        /// Vessel id written onto each attribute whose text is saved. It is taken once in the
        /// constructor and never changed.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The list given to the last Refresh, held by reference and not copied. Save mutates its
        /// items in place, so the caller's objects change too. Attributes created during save are
        /// not added back to it.
        /// </summary>
        private List<VesselSpecificAttribute> _configDetails;

        #endregion
        #region Controls
        /// <summary>
        /// Backing fields for the eight message texts. A null or whitespace value means the message
        /// is absent: load yields null for it, and save deletes or skips it.
        /// </summary>
        private string _htmlProfileMessage;
        private string _htmlNANMessage;
        private string _htmlAvailabilityRequest;
        private string _htmlBankingMessage;
        private string _htmlAllotmentMessage;
        private string _htmlEarningMessage;
        private string _htmlCashAdvanceMessage;
        private string _htmlUnsafeMomentMessage;
        /// <summary>
        /// Every setter runs AddConditionalDirty whether or not Set changed the value. Loading
        /// through Refresh therefore also fires the callback once per property, eight times in all.
        /// </summary>
        public string HtmlProfileMessage { get => _htmlProfileMessage; set { Set(() => HtmlProfileMessage, ref _htmlProfileMessage, value); AddConditionalDirty(); } }
        public string HtmlNANMessage { get => _htmlNANMessage; set { Set(() => HtmlNANMessage, ref _htmlNANMessage, value); AddConditionalDirty(); } }
        public string HtmlAvailabilityRequest { get => _htmlAvailabilityRequest; set { Set(() => HtmlAvailabilityRequest, ref _htmlAvailabilityRequest, value); AddConditionalDirty(); } }
        public string HtmlBankingMessage { get => _htmlBankingMessage; set { Set(() => HtmlBankingMessage, ref _htmlBankingMessage, value); AddConditionalDirty(); } }
        public string HtmlAllotmentMessage { get => _htmlAllotmentMessage; set { Set(() => HtmlAllotmentMessage, ref _htmlAllotmentMessage, value); AddConditionalDirty(); } }
        public string HtmlEarningMessage { get => _htmlEarningMessage; set { Set(() => HtmlEarningMessage, ref _htmlEarningMessage, value); AddConditionalDirty(); } }
        public string HtmlCashAdvanceMessage { get => _htmlCashAdvanceMessage; set { Set(() => HtmlCashAdvanceMessage, ref _htmlCashAdvanceMessage, value); AddConditionalDirty(); } }
        public string HtmlUnsafeMomentMessage { get => _htmlUnsafeMomentMessage; set { Set(() => HtmlUnsafeMomentMessage, ref _htmlUnsafeMomentMessage, value); AddConditionalDirty(); } }
        #endregion
        #region Constructor

        /// <summary>
        /// Stores the vessel id and dirty callback for later use. Passing a null callback makes the
        /// first property assignment throw.
        /// </summary>
        public COBConfigurationHtmlTabViewModel(INavigationContext navigation,
            string vesselId, System.Action addConditionalDirty) : base(navigation, "HTML5 MESSAGES", true, false)
        {
            _vesselId = vesselId;
            _addConditionalDirty = addConditionalDirty;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reloads the tab from a new attribute list. A null list clears all eight properties to
        /// null.
        /// </summary>
        public override void Refresh(List<VesselSpecificAttribute> parameter)
        {
            // Both branches amount to keeping the parameter as is, null included. The same
            // instance is stored, so later in-place edits affect the caller's list.
            if (parameter != null)
            {
                _configDetails = parameter;
            }
            else
            {
                _configDetails = null;
            }
            // Properties are filled before the base refresh runs, so the base sees the populated
            // values.
            SetConfigurationDetails();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Indirection so the setters never touch the field directly. Calling this after Cleanup
        /// throws, because the field is null then.
        /// </summary>
        private void AddConditionalDirty()
        {
            _addConditionalDirty();
        }

        /// <summary>
        /// Maps each message type to its property. Each assignment also fires the dirty callback
        /// through the setter.
        /// </summary>
        private void SetConfigurationDetails()
        {
            // Pattern for all eight lines: the first attribute whose lookup code equals the type's
            // key wins, and any duplicates are ignored. The result is null if the list is null,
            // has no match, or the match has no detail; otherwise it is the detail's
            // AttributeValue. Example: a list holding only a BANKING attribute with value "x"
            // gives HtmlBankingMessage "x", and every other property here null.
            HtmlAllotmentMessage = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ALLOTMENT)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ALLOTMENT)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ALLOTMENT)).AttributeDetail.AttributeValue : null;
            HtmlAvailabilityRequest = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AVAILABILITY)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AVAILABILITY)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AVAILABILITY)).AttributeDetail.AttributeValue : null;
            HtmlBankingMessage = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BANKING)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BANKING)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BANKING)).AttributeDetail.AttributeValue : null;
            HtmlCashAdvanceMessage = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CASHADVANCE)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CASHADVANCE)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CASHADVANCE)).AttributeDetail.AttributeValue : null;
            HtmlEarningMessage = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EARNINGDETAIL)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EARNINGDETAIL)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EARNINGDETAIL)).AttributeDetail.AttributeValue : null;
            HtmlNANMessage = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NANMESSAGE)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NANMESSAGE)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NANMESSAGE)).AttributeDetail.AttributeValue : null;
            HtmlProfileMessage = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PROFILE)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PROFILE)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PROFILE)).AttributeDetail.AttributeValue : null;
            // Assignment order only affects the order of the callback calls, since every property
            // reads from the same unchanged list.
            HtmlUnsafeMomentMessage = (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UNSAFEMOMENT)) && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UNSAFEMOMENT)).AttributeDetail != null) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UNSAFEMOMENT)).AttributeDetail.AttributeValue : null;
        }

        /// <summary>
        /// Appends up to eight attributes to saveRequest, which must be non-null, and returns that
        /// same instance. Items already in saveRequest keep their position ahead of the new ones.
        /// </summary>
        public List<VesselSpecificAttribute> SetConfigurationDetailsForSave(List<VesselSpecificAttribute> saveRequest)
        {
            // PROFILECONFIGURATION
            if (_configDetails == null)
            {
                // Replacing a null list with an empty one lets the Any lookups below run. With no
                // stored attributes, each message can only produce a new attribute or nothing.
                _configDetails = new List<VesselSpecificAttribute>();
            }

            // Three-way choice used by every block. If a stored attribute has this code, it is
            // reused. Otherwise, non-blank text gets a new attribute. Otherwise the result is null
            // and nothing is sent. Example: no stored PROFILE and text "  " gives null, because
            // whitespace counts as blank.
            VesselSpecificAttribute attributeProfile = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PROFILE)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PROFILE)) : !(string.IsNullOrWhiteSpace(HtmlProfileMessage)) ? new VesselSpecificAttribute() : null;
            // Guarantees a detail object. In the delete branch this is the only change made to the
            // detail, so a deleted attribute that had no detail is sent with an empty one.
            if (attributeProfile != null && attributeProfile.AttributeDetail == null)
            {
                attributeProfile.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            // Non-blank text overwrites the vessel id and lookup code. It also swaps in a fresh
            // detail holding only the text, so any other values on the old detail are not carried
            // into the save.
            if (attributeProfile != null && !(string.IsNullOrWhiteSpace(HtmlProfileMessage)))
            {
                attributeProfile.VesId = _vesselId;
                attributeProfile.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PROFILE);
                attributeProfile.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeProfile.AttributeDetail.AttributeValue = HtmlProfileMessage;
            }
            else if (attributeProfile != null)
            {
                // Blank text on an existing attribute flags it deleted rather than dropping it.
                // The flagged attribute is still appended below, so the deletion reaches the
                // request.
                attributeProfile.IsDeleted = true;
            }

            // NANMESSAGECONFIGURATION
            VesselSpecificAttribute attributeNAN = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NANMESSAGE)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NANMESSAGE)) : !(string.IsNullOrWhiteSpace(HtmlNANMessage)) ? new VesselSpecificAttribute() : null;
            // Same lookup, detail and text-or-delete steps as the profile block, for the NAN
            // message type and HtmlNANMessage.
            if (attributeNAN != null && attributeNAN.AttributeDetail == null)
            {
                attributeNAN.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            // A reused attribute gets its detail replaced here. Any detail object assigned just
            // above is discarded in this branch.
            if (attributeNAN != null && !(string.IsNullOrWhiteSpace(HtmlNANMessage)))
            {
                attributeNAN.VesId = _vesselId;
                attributeNAN.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NANMESSAGE);
                attributeNAN.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeNAN.AttributeDetail.AttributeValue = HtmlNANMessage;
            }
            else if (attributeNAN != null)
            {
                attributeNAN.IsDeleted = true;
            }

            // AVAILABILITYCONFIGURATION
            VesselSpecificAttribute attributeAvailability = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AVAILABILITY)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AVAILABILITY)) : !(string.IsNullOrWhiteSpace(HtmlAvailabilityRequest)) ? new VesselSpecificAttribute() : null;
            // Same steps for the availability type. Example: a stored AVAILABILITY attribute with
            // HtmlAvailabilityRequest now empty is kept, flagged IsDeleted and appended.
            if (attributeAvailability != null && attributeAvailability.AttributeDetail == null)
            {
                attributeAvailability.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            if (attributeAvailability != null && !(string.IsNullOrWhiteSpace(HtmlAvailabilityRequest)))
            {
                attributeAvailability.VesId = _vesselId;
                attributeAvailability.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AVAILABILITY);
                attributeAvailability.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeAvailability.AttributeDetail.AttributeValue = HtmlAvailabilityRequest;
            }
            else if (attributeAvailability != null)
            {
                attributeAvailability.IsDeleted = true;
            }

            // BANKINGCONFIGURATION
            VesselSpecificAttribute attributeBanking = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BANKING)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BANKING)) : !(string.IsNullOrWhiteSpace(HtmlBankingMessage)) ? new VesselSpecificAttribute() : null;
            // Same steps for the banking type. Blank text with no stored BANKING attribute
            // produces null, and the request gets no banking entry.
            if (attributeBanking != null && attributeBanking.AttributeDetail == null)
            {
                attributeBanking.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            if (attributeBanking != null && !(string.IsNullOrWhiteSpace(HtmlBankingMessage)))
            {
                attributeBanking.VesId = _vesselId;
                attributeBanking.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BANKING);
                attributeBanking.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeBanking.AttributeDetail.AttributeValue = HtmlBankingMessage;
            }
            else if (attributeBanking != null)
            {
                attributeBanking.IsDeleted = true;
            }

            // ALLOTMENTCONFIGURATION
            VesselSpecificAttribute attributeAllotment = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ALLOTMENT)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ALLOTMENT)) : !(string.IsNullOrWhiteSpace(HtmlAllotmentMessage)) ? new VesselSpecificAttribute() : null;
            // Same steps for the allotment type. A stored ALLOTMENT attribute is edited in place,
            // so the object in the Refresh list reflects the new text after this call.
            if (attributeAllotment != null && attributeAllotment.AttributeDetail == null)
            {
                attributeAllotment.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            if (attributeAllotment != null && !(string.IsNullOrWhiteSpace(HtmlAllotmentMessage)))
            {
                attributeAllotment.VesId = _vesselId;
                attributeAllotment.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ALLOTMENT);
                attributeAllotment.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeAllotment.AttributeDetail.AttributeValue = HtmlAllotmentMessage;
            }
            else if (attributeAllotment != null)
            {
                attributeAllotment.IsDeleted = true;
            }

            // EARNINGDETAILCONFIGURATION
            VesselSpecificAttribute attributeEarning = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EARNINGDETAIL)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EARNINGDETAIL)) : !(string.IsNullOrWhiteSpace(HtmlEarningMessage)) ? new VesselSpecificAttribute() : null;
            // Same steps for the earning-detail type, driven by HtmlEarningMessage.
            if (attributeEarning != null && attributeEarning.AttributeDetail == null)
            {
                attributeEarning.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            if (attributeEarning != null && !(string.IsNullOrWhiteSpace(HtmlEarningMessage)))
            {
                attributeEarning.VesId = _vesselId;
                attributeEarning.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EARNINGDETAIL);
                attributeEarning.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeEarning.AttributeDetail.AttributeValue = HtmlEarningMessage;
            }
            else if (attributeEarning != null)
            {
                attributeEarning.IsDeleted = true;
            }

            // CASHADVANCECONFIGURATION
            VesselSpecificAttribute attributeCashAdvance = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CASHADVANCE)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CASHADVANCE)) : !(string.IsNullOrWhiteSpace(HtmlCashAdvanceMessage)) ? new VesselSpecificAttribute() : null;
            // Same steps for the cash-advance type, driven by HtmlCashAdvanceMessage.
            if (attributeCashAdvance != null && attributeCashAdvance.AttributeDetail == null)
            {
                attributeCashAdvance.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            if (attributeCashAdvance != null && !(string.IsNullOrWhiteSpace(HtmlCashAdvanceMessage)))
            {
                attributeCashAdvance.VesId = _vesselId;
                attributeCashAdvance.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CASHADVANCE);
                attributeCashAdvance.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeCashAdvance.AttributeDetail.AttributeValue = HtmlCashAdvanceMessage;
            }
            else if (attributeCashAdvance != null)
            {
                attributeCashAdvance.IsDeleted = true;
            }

            // UNSAFEMOMENTCONFIGURATION
            VesselSpecificAttribute attributeUnsafeMoment = _configDetails.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UNSAFEMOMENT)) ? _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UNSAFEMOMENT)) : !(string.IsNullOrWhiteSpace(HtmlUnsafeMomentMessage)) ? new VesselSpecificAttribute() : null;
            // Same steps for the unsafe-moment type, the last of the eight.
            if (attributeUnsafeMoment != null && attributeUnsafeMoment.AttributeDetail == null)
            {
                attributeUnsafeMoment.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            // Text present: stamp the vessel id and lookup code and replace the detail. A newly
            // created attribute gets its identity fields only in this branch.
            if (attributeUnsafeMoment != null && !(string.IsNullOrWhiteSpace(HtmlUnsafeMomentMessage)))
            {
                attributeUnsafeMoment.VesId = _vesselId;
                attributeUnsafeMoment.VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UNSAFEMOMENT);
                attributeUnsafeMoment.AttributeDetail = new VesselSpecificAttributeDetail();
                attributeUnsafeMoment.AttributeDetail.AttributeValue = HtmlUnsafeMomentMessage;
            }
            else if (attributeUnsafeMoment != null)
            {
                attributeUnsafeMoment.IsDeleted = true;
            }

            // Add attributes to saveRequest
            if (attributeProfile != null) { saveRequest.Add(attributeProfile); }
            // With the profile line above, non-null attributes are appended in a fixed order:
            // profile, NAN, availability, banking, allotment, earning, cash advance, unsafe
            // moment. Calling this twice adds them twice, and with no stored list each call also
            // builds new attributes again.
            if (attributeNAN != null) { saveRequest.Add(attributeNAN); }
            if (attributeAvailability != null) { saveRequest.Add(attributeAvailability); }
            if (attributeBanking != null) { saveRequest.Add(attributeBanking); }
            if (attributeAllotment != null) { saveRequest.Add(attributeAllotment); }
            if (attributeEarning != null) { saveRequest.Add(attributeEarning); }
            if (attributeCashAdvance != null) { saveRequest.Add(attributeCashAdvance); }
            if (attributeUnsafeMoment != null) { saveRequest.Add(attributeUnsafeMoment); }

            // Returns the same list passed in, now extended.
            return saveRequest;
        }

        /// <summary>
        /// Releases the owner's callback before base cleanup. Any property assignment after this
        /// throws, since AddConditionalDirty invokes the field without a null check.
        /// </summary>
        public override void Cleanup()
        {
            _addConditionalDirty = null;

            base.Cleanup();
        }

        #endregion

    }
}
