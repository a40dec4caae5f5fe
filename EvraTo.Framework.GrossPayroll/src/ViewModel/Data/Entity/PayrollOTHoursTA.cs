namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity
{
    /// <summary>
    /// To hold the OT hours of various crew members in a payroll period, correspoding to their contract and the contract setup OT rates.
    /// </summary>
    public class PayrollOTHoursTA
    {
        /// <summary>
        /// Gets or sets the PPC Identifier.
        /// </summary>
        /// <value>
        /// The PPC identifier.
        /// </value>
        public string PpcId { get; set; }

        /// <summary>
        /// Gets or sets the CRW Identifier. 
        /// Unique Idetifier for the crew member.
        /// </summary>
        /// <value>
        /// The CRW identifier.
        /// </value>
        public string CrwId { get; set; }

        /// <summary>
        /// Gets or sets the SET identifier.
        /// </summary>
        /// <value>
        /// The SET identifier.
        /// </value>
        public string SetId { get; set; }

        /// <summary>
        /// Gets or sets the crew surname.
        /// </summary>
        /// <value>
        /// The crew surname.
        /// </value>
        public string CrewSurname { get; set; }

         /// <summary>
        /// Gets or sets the crew forename.
        /// </summary>
        /// <value>
        /// The crew first name.
        /// </value>
        public string CrewForename { get; set; }

        /// <summary>
        /// Gets or sets the crew PCN.
        /// </summary>
        /// <value>
        /// The crew PCN.
        /// </value>
        public string CrewPcn { get; set; }

        /// <summary>
        /// Gets or sets the RNK identifier.
        /// </summary>
        /// <value>
        /// The RNK identifier.
        /// </value>
        public string RnkId { get; set; }

        /// <summary>
        /// Gets or sets the rank short code.
        /// </summary>
        /// <value>
        /// The rank short code.
        /// </value>
        public string RankShortCode { get; set; }

        /// <summary>
        /// Gets or sets the rank description.
        /// </summary>
        /// <value>
        /// The rank description.
        /// </value>
        public string RankDescription { get; set; }

        /// <summary>
        /// Gets or sets the nationality identifier.
        /// </summary>
        /// <value>
        /// The nationality identifier.
        /// </value>
        public string NatId { get; set; }

        /// <summary>
        /// Gets or sets the nationality.
        /// </summary>
        /// <value>
        /// The nationality.
        /// </value>
        public string NatDescription { get; set; }

        /// <summary>
        /// Gets or sets the status of the PAL record of the entity.
        /// </summary>
        /// <value>
        /// The PAL status.
        /// </value>
        public string PalIdStatus { get; set; }

        /// <summary>
        /// Gets or sets the PPI identifier.
        /// </summary>
        /// <value>
        /// The PPI identifier.
        /// </value>
        public string PpiId { get; set; }

        /// <summary>
        /// Gets or sets the ending value of the OT hours that is adjusted before deciding the final amount during a payroll calculation.
        /// </summary>
        /// <value>
        /// The ot hours.
        /// </value>
        public decimal? OtHoursGPY { get; set; }

        /// <summary>
        /// Gets or sets the OT minutes.
        /// </summary>
        /// <value>
        /// The ot minutes.
        /// </value>
        public int? OtMinutesTA { get; set; }

        /// <summary>
        /// Gets or sets the ASTS identifier.
        /// </summary>
        /// <value>
        /// The ASTS identifier.
        /// </value>
        public string AstsId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is synced in payroll.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is synced in payroll; otherwise, <c>false</c>.
        /// </value>
        public bool? IsSyncedInPayroll { get; set; }

        /// <summary>
        /// Gets or sets the overtime rate.
        /// </summary>
        /// <value>
        /// The overtime rate.
        /// </value>
        public decimal? OvertimeRate { get; set; }

        /// <summary>
        /// Gets or sets the name of the department.
        /// </summary>
        /// <value>
        /// The name of the department.
        /// </value>
        public string DepartmentName { get; set; }

        /// <summary>
        /// Gets or sets the department short code.
        /// </summary>
        /// <value>
        /// The department short code.
        /// </value>
        public string DepartmentShortCode { get; set; }

        /// <summary>
        /// Gets or sets the CCD identifier.
        /// </summary>
        /// <value>
        /// The CCD identifier.
        /// </value>
        public string CcdId { get; set; }

        /// <summary>
        /// Gets or sets the PBS identifier.
        /// </summary>
        /// <value>
        /// The PBS identifier.
        /// </value>
        public string PbsId { get; set; }
    }
}
