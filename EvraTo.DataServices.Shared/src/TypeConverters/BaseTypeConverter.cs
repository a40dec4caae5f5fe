/*
 * TypeConverters that map enum values to and from key-value strings looked up through EnumsHelper.
 * BaseTypeConverter<T> does the generic work: string to enum via GetEnumItemFromKeyValue then
 * Enum.Parse, enum to string via GetKeyValue, and DBNull to a member named Default when T has one.
 * CoyTypeTypeConverter handles AccountingCompanyType by hand, mapping only the Entity key to
 * Entity and everything else to Vessel. The empty subclasses at the end just fix T for each enum;
 * two of them derive from BaseTypeConverterInt instead and so map integers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.TypeConverters
{
    /// <summary>
    /// T is constrained to struct and IConvertible, which admits enums but also numeric structs;
    /// the Enum.Parse calls then throw at run time for a non-enum T.
    /// </summary>
    public abstract class BaseTypeConverter<T> : TypeConverter where T : struct, IConvertible
    {
        #region TypeConverter Members
        /// <summary>
        /// Answers true for System.String and a fixed list of enum type names, matched by full
        /// name; the list is the same for every T, not just T itself.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            switch (sourceType.FullName)
            {
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.VesselParticularSpecificKeys":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Vessel.VesselComponentKeys":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriorityType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.SupplierRating":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.CompanyType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Vessel.VesselAgentType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.OrderAuditLogEventType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.VesselResponsibilityType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Crew.CrewDocumentType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.VesselCertificateAuditEventType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.AccountAuditEventType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.VoyageGroupTypeEnum":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType":
                    return true;
                case "System.String":
                    return true;
                default:

                    return false;
            }
        }
        /// <summary>
        /// Mirrors CanConvertFrom with the same fixed names plus System.String, though ConvertTo
        /// itself only produces strings.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {

            switch (destinationType.FullName)
            {
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.VesselParticularSpecificKeys":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Vessel.VesselComponentKeys":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriorityType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.SupplierRating":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Purchasing.CompanyType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Vessel.VesselAgentType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.OrderAuditLogEventType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.VesselResponsibilityType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Crew.CrewDocumentType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.VesselCertificateAuditEventType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.AccountAuditEventType":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Common.VoyageGroupTypeEnum":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType":
                    return true;
                case "System.String":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only string and DBNull inputs are handled; a value of any other runtime type, including
        /// the enum types CanConvertFrom accepts, reaches the NotSupportedException branch. A null
        /// value gives null.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null) return null;
            switch (value.GetType().FullName)
            {
                case "System.String":
                    // The text is treated as a key value: EnumsHelper maps it to an enum item,
                    // whose string form Enum.Parse turns back into T; Enum.Parse throws
                    // ArgumentException if that string is neither a member name nor a number.
                    var s = EnumsHelper.GetEnumItemFromKeyValue(typeof(T), value.ToString());
                    return Enum.Parse(typeof(T), s.ToString());
                case "System.DBNull":
                    try
                    {
                        // A database null becomes the member named Default; Enum.Parse is
                        // case-sensitive here, and if T has no such member the exception is caught
                        // and null is returned.
                        return Enum.Parse(typeof(T), "Default");
                    }
                    catch
                    {
                        return null;
                    }
                default:
                    throw new NotSupportedException("Conversion from a value of type '" + value.GetType().ToString() + "' is not supported");

            }

        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value == null) return null;
            switch (destinationType.FullName)
            {
                case "System.String":
                    // The value is turned into its string form and parsed back into T, so it may
                    // be a T, a member name or a numeric string; GetKeyValue then supplies that
                    // member's key value.
                    var valueToreturn = EnumsHelper.GetKeyValue((T)Enum.Parse(typeof(T), value.ToString()));
                    return valueToreturn;
                default:
                    throw new NotSupportedException("Conversion to a value of type '" + destinationType.ToString() + "' isn't supported");
            }
        }
        /// <summary>
        /// Ignores propertyValues and returns T's zero value, which need not be a declared member.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return default(T);
        }
        #endregion
    }

    /// <summary>
    /// Standalone converter for AccountingCompanyType that accepts only strings and defaults to
    /// Vessel; it does not use BaseTypeConverter, although AccountingCompanyTypeTypeConverter below
    /// does the generic mapping for the same enum.
    /// </summary>
    public class CoyTypeTypeConverter : TypeConverter
    {
        #region TypeConverter Members
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            switch (sourceType.FullName)
            {
                case "System.String":
                    return true;
                default:
                    return false;
            }
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            switch (destinationType.FullName)
            {
                case "System.String":
                    return true;
                default:
                    return false;
            }
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Null in gives null out; every other input resolves to Entity or Vessel or throws.
            if (value == null) return null;
            switch (value.GetType().FullName)
            {
                case "System.String":
                    var s = value.ToString();
                    // Exact, case-sensitive match against Entity's key value; any other string,
                    // including an empty one, breaks out and falls through to Vessel.
                    if (s == EnumsHelper.GetKeyValue(AccountingCompanyType.Entity)) { return AccountingCompanyType.Entity; }
                    break;
                case "System.DBNull":
                    // A database null counts as Vessel.
                    return AccountingCompanyType.Vessel;
                default:
                    throw new NotSupportedException("Conversion from a value of type '" + value.GetType().ToString() + "' is not supported");

            }
            // Reached only from the string case when the text did not match Entity's key.
            return AccountingCompanyType.Vessel;
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value == null) return null;
            switch (destinationType.FullName)
            {
                case "System.String":
                    // Same round trip as the generic converter: the string form is parsed to
                    // AccountingCompanyType, then its key value is returned.
                    var valueToreturn = EnumsHelper.GetKeyValue((AccountingCompanyType)Enum.Parse(typeof(AccountingCompanyType), value.ToString()));
                    return valueToreturn;
                default:
                    throw new NotSupportedException("Conversion to a value of type '" + destinationType.ToString() + "' isn't supported");
            }
        }
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // Always Vessel, matching the fallback used in ConvertFrom.
            return AccountingCompanyType.Vessel;
        }
        #endregion
    }

    /// <summary>
    /// Each class below only fixes T for one enum; all behaviour comes from its base class, so
    /// changes to the mapping belong there.
    /// </summary>
    public class PurchaseOrderStatusTypeConverter : BaseTypeConverter<PurchaseOrderStatus>
    { }

    public class VesselParticularSpecificKeyTypeConverter : BaseTypeConverter<Enumerations.Vessel.VesselParticularSpecificKeys>
    { }

    public class VesselComponentKeyTypeConverter : BaseTypeConverter<VesselComponentKeys>
    { }

    public class PurchaseOrderTypeTypeConverter : BaseTypeConverter<PurchaseOrderType>
    { }

    public class PurchaseOrderPriorityTypeConverter : BaseTypeConverter<PurchaseOrderPriority>
    { }

    public class PurchaseOrderStageTypeConverter : BaseTypeConverter<PurchaseOrderStage>
    { }

    public class SupplierRatingTypeConverter : BaseTypeConverter<Enumerations.Common.SupplierRating>
    { }

    public class DeliveryCompanyTypeTypeConverter : BaseTypeConverter<Enumerations.Common.CompanyTypeEnum>
    { }

    public class VesselAgentTypeTypeConverter : BaseTypeConverter<VesselAgentType>
    { }

    public class InspectionFindingTypeTypeConverter : BaseTypeConverter<InspectionFindingType>
    { }

    /// <summary>
    /// Derives from BaseTypeConverterInt, so this enum maps to integer key values instead of
    /// strings.
    /// </summary>
    public class CloudUploadStatusTypeConverter : BaseTypeConverterInt<Enumerations.Document.CloudUploadStatus>
    { }

    public class VesselInsurancePlacedByTypeConverter : BaseTypeConverter<VesselInsurancePlacedBy>
    { }

    public class OrderAuditLogEventTypeTypeConverter : BaseTypeConverter<Enumerations.Common.OrderAuditLogEventType>
    { }

    public class VesselResponsibilityTypeTypeConverter : BaseTypeConverter<Enumerations.Common.VesselResponsibilityType>
    { }

    /// <summary>
    /// Also integer-based, like CloudUploadStatusTypeConverter.
    /// </summary>
    public class InvoiceComparatorStatusTypeConverter : BaseTypeConverterInt<Enumerations.Accounts.InvoiceComparatorStatus>
    { }

    public class CrewDocumentTypeTypeConverter : BaseTypeConverter<Enumerations.Crew.CrewDocumentType>
    { }

    public class VesselCertificateAuditEventTypeTypeConverter : BaseTypeConverter<Enumerations.Common.VesselCertificateAuditEventType>
    { }

    public class AccountAuditEventTypeTypeConverter : BaseTypeConverter<Enumerations.Common.AccountAuditEventType>
    { }

    public class ChartDetailVoyageAccountGroupTypeConverter : BaseTypeConverter<VoyageGroupTypeEnum>
    { }

    /// <summary>
    /// Uses the generic key lookup for AccountingCompanyType, whereas CoyTypeTypeConverter compares
    /// only against Entity's key and falls back to Vessel.
    /// </summary>
    public class AccountingCompanyTypeTypeConverter : BaseTypeConverter<AccountingCompanyType>
    { }

}
