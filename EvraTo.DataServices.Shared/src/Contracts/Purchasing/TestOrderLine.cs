/*
 * Plain classes without serialization attributes, shaped like rows of an order line and its
 * related records. TestOrderLine links through navigation properties to an inventory entry, a
 * vessel particular and a supplier order line. TestVesselParticular in turn links to its type,
 * maker and design type. Matching id property names, such as VivId, PtrId and RodId, appear on
 * both sides of each link, but nothing here enforces that they agree.
 */
namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    using System;

    public class TestOrderLine
    {
        public string AccId { get; set; }
        public string CoyId { get; set; }
        public string OrdNtccode { get; set; }
        public string OrdOrderNo { get; set; }
        public string PtrId { get; set; }
        public int? RodAmosDeptNo { get; set; }
        public string RodAmosdname { get; set; }
        public string RodClsequipId { get; set; }
        public DateTime? RodDateReceived { get; set; }
        /// <summary>
        /// Stored as int rather than bool, as are RodIncorrectItem and RodPoorQuality.
        /// </summary>
        public int RodDeleted { get; set; }
        public string RodId { get; set; }
        public int RodIncorrectItem { get; set; }
        public int RodLineNo { get; set; }
        public string RodManType { get; set; }
        public string RodNotes { get; set; }
        public int RodPoorQuality { get; set; }
        /// <summary>
        /// The quantity columns are nullable, so a stage with no quantity yet is null rather than
        /// zero.
        /// </summary>
        public int? RodQuantityCancelled { get; set; }
        public int? RodQuantityEnquired { get; set; }
        public int? RodQuantityOrdered { get; set; }
        public int? RodQuantityReceived { get; set; }
        public int? RodQuantityRequested { get; set; }
        public int? RodRob { get; set; }
        public string RodSerialNumber { get; set; }
        public string RodUpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable, unlike RodDateReceived, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime RodUpdatedOn { get; set; }
        public Guid Rowguid { get; set; }
        public string VivId { get; set; }

        // Navigation properties
        public TestVesselInventory VesselInventory { get; set; }
        /// <summary>
        /// The navigation properties are null unless whoever loads the line fills them.
        /// </summary>
        public TestVesselParticular VesselParticular { get; set; }
        public TestSupplierOrderLine SupplierOrderLine { get; set; }
    }

    public class TestPpmMaker
    {
        public string CmpId { get; set; }
        public string CmpName { get; set; }
    }

    public class TestSupplierOrderLine
    {
        /// <summary>
        /// Shares the RodId name with TestOrderLine.RodId.
        /// </summary>
        public string RodId { get; set; }
        public decimal? SolUnitPrice { get; set; }
        public int? SolUnits { get; set; }
        public decimal? RodDiscount { get; set; }
        /// <summary>
        /// SubTotal is its own stored value; it is not computed from SolUnitPrice, SolUnits and
        /// RodDiscount.
        /// </summary>
        public decimal? SubTotal { get; set; }
    }

    public class TestVesPartDesignType
    {
        public string EdtDesignType { get; set; }
        public string EdtId { get; set; }
    }

    public class TestVesParticularType
    {
        public string PptId { get; set; }
        public string PptType { get; set; }
    }

    public class TestVesselInventory
    {
        public string VivId { get; set; }
        public string VivName { get; set; }
    }

    public class TestVesselParticular
    {
        /// <summary>
        /// Shares the PtrId name with TestOrderLine.PtrId.
        /// </summary>
        public string PtrId { get; set; }
        public string PtrModel { get; set; }
        public string PtrName { get; set; }

        // Navigation properties
        public TestVesParticularType VesParticularType { get; set; }
        public TestPpmMaker PpmMaker { get; set; }
        public TestVesPartDesignType DesignType { get; set; }
    }

}
