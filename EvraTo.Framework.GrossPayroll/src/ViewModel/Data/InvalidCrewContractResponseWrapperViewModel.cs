/*
 * Extends the invalid crew contract view model with display-ready values, computed once from the
 * underlying entity when it is constructed. These are a formatted crew name, a payroll status
 * description with a colour and short code, and a label for the contract count. Each is held in
 * its own change-notifying property so the view can bind to it. The parameterless constructor
 * computes none of these and leaves them at their defaults.
 */
using System;
using System.Windows;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Wrapper Model for Invalid Crew Response
    /// </summary>
    public class InvalidCrewContractResponseWrapperViewModel: InvalidCrewContractResponseViewModel
    {
        #region properties
        /// <summary>
        /// Backing field for StatusDescription property
        /// </summary>
        private string _statusDescription;

        /// <summary>
        /// Readable status description for the crew
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => this.StatusDescription, ref _statusDescription, value); }
        }

        /// <summary>
        /// Backing field for StatueColour property
        /// </summary>
        private KPI _statusColour;

        /// <summary>
        /// Payroll status's colour code
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => this.StatusColour, ref _statusColour, value); }
        }

        /// <summary>
        /// Backing field for StatusShortCode property
        /// </summary>
        private string _statusShortCode;

        /// <summary>
        /// Payroll status's shortcode
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => this.StatusShortCode, ref _statusShortCode, value); }
        }

        /// <summary>
        /// Backing field for CrewFullName property
        /// </summary>
        private string _crewFullName;

        /// <summary>
        /// Crew full name
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            // Declared on this wrapper and assigned from the name parts in the constructor below.
            set { Set(() => this.CrewFullName, ref _crewFullName, value); }
        }

        /// <summary>
        /// Backing field for ContractCountLabel property
        /// </summary>
        private string _contractCountLabel;

        /// <summary>
        /// Crew's Invalid Contract Count Label
        /// </summary>
        public string ContractCountLabel
        {
            get { return _contractCountLabel; }
            set { Set(() => this.ContractCountLabel, ref _contractCountLabel, value); }
        }
        #endregion properties

        #region constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidCrewContractResponseWrapperViewModel() : base()
        {
        }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="invalidCrewEntity">Invalid crew response object</param>
        /// <param name="navigationContext">Navigation Service Info</param>
        public InvalidCrewContractResponseWrapperViewModel(InvalidCrewContractResponse invalidCrewEntity, INavigationContext navigationContext)
            : base(invalidCrewEntity, navigationContext, false)
        {
            // Builds "Last, Fore Middle" and drops blank parts. Last L, fore F and middle M gives
            // "L, F M"; a blank forename gives "L, M"; a blank surname gives "F M". A null middle
            // name concatenates as empty, so L with F leaves "L, F " with a trailing space.
            // Nothing in this class recomputes it when the name parts change.
            CrewFullName = (!string.IsNullOrWhiteSpace(CrewLastName) ? CrewLastName + ", " : "")
                                             + (!string.IsNullOrWhiteSpace(CrewForeName) ? CrewForeName + " " + CrewMiddleName : CrewMiddleName);

            // CrewStatus holds a key value. It is turned into the PayrollStatus member name,
            // parsed into the enum, and that member's description becomes StatusDescription. With
            // a blank or null status, description, colour and short code all stay at their
            // defaults.
            if (!string.IsNullOrWhiteSpace(CrewStatus))
            {
                //Payroll status Description
                StatusDescription = EnumsHelper.GetDescription<PayrollStatus>((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus)));

                //Payroll status Short Code
                if (EnumsHelper.GetKeyValue(PayrollStatus.Completed).Equals(CrewStatus))
                {
                    // The chain compares CrewStatus against each status's key value in order, and
                    // the first match sets both colour and short code. A status that matches none
                    // still gets its description but keeps the default colour and a null short
                    // code.
                    StatusColour = KPI.GreenColour;
                    // The short code is a fixed literal for each status and is not derived from
                    // the status key or its description.
                    StatusShortCode = "AA";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Open).Equals(CrewStatus))
                {
                    StatusColour = KPI.AmberColour;
                    StatusShortCode = "OP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PayrollCompleted).Equals(CrewStatus))
                {
                    StatusColour = KPI.PurpleColour;
                    StatusShortCode = "PC";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PayrollProcessing).Equals(CrewStatus))
                {
                    StatusColour = KPI.OrangeColour;
                    StatusShortCode = "PP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PayrollGenerated).Equals(CrewStatus))
                {
                    StatusColour = KPI.GreyColour;
                    StatusShortCode = "PG";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PayrollSubmitted).Equals(CrewStatus))
                {
                    StatusColour = KPI.DarkBlueColour;
                    StatusShortCode = "PS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.SyncedWithDataInterface).Equals(CrewStatus))
                {
                    StatusColour = KPI.RedColour;
                    StatusShortCode = "SM";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Verified).Equals(CrewStatus))
                {
                    StatusColour = KPI.PinkColour;
                    StatusShortCode = "VE";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.AutoOpen).Equals(CrewStatus))
                {
                    // AutoOpen is the last status checked, and the chain has no final else.
                    StatusColour = KPI.BrownColor;
                    StatusShortCode = "AS";
                }
            }

            // Zero shows as "0" and any other count as "Multiple(n)": 3 gives "Multiple(3)" and 1
            // gives "Multiple(1)".
            ContractCountLabel = ContractCount == 0 ? "0" : "Multiple(" + ContractCount.ToString() + ")";
        }
        #endregion constructors
    }
}
