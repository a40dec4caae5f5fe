/*
 * Builds one list of calendar rows from a crew member's service records and training bookings,
 * each row labelled "Service Record" or "Training Booking". Service rows take a status short code
 * from the movement types, looked up by StsId. Bookings linked to a service record are grouped by
 * that id and resolved against it. Service records with no linked booking become rows of their
 * own, and unlinked bookings are mapped as they are. The three parts are joined in that order and
 * null rows are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.Helper.Crew;

public static partial class ExtensionMethodsHelper
{
    public static List<CrewTraingBookingDetails> GetOverlappedTrainingServiceRecords(this List<CrewServiceDetailResponse> serviceRecords, List<SeafarerCalenderEventDetailsResponse> trainingBookingRecords, List<CrewMovementTypesResponse> crewMovementTypesResponses)
    {
        // --- 1. Precompute maps for O(1) lookups by ID ---
        var movementTypeMap = crewMovementTypesResponses?.ToDictionary(mt => mt.StsId, mt => mt.StatusShortCode) ?? new Dictionary<string, string>();

        // ToDictionary throws on a repeated ServiceId or StsId. When a list is null, an empty map
        // stands in, so later lookups simply miss.
        var serviceRecordMap = serviceRecords?.ToDictionary(x => x.ServiceId, x => x) ?? new Dictionary<string, CrewServiceDetailResponse>();

        // --- 2. Handle trainingBookingRecords with non‑null Request and ServiceRecordId ---
        var linkedByServiceRecord = (trainingBookingRecords?.Where(srv => srv.Request != null && !string.IsNullOrWhiteSpace(srv.Request.ServiceRecordId)) ?? [])
            .GroupBy(x => x.Request.ServiceRecordId)
            .ToList() ?? [];

        // The element type is nullable because the mappers return null for null input; those
        // entries stay until the final Where removes them.
        List<CrewTraingBookingDetails?> result1 = [];
        if (linkedByServiceRecord != null && linkedByServiceRecord.Any())
        {
            result1 = linkedByServiceRecord.SelectMany(group =>
            {
                // Two or more bookings on one service record collapse to a single service row, and
                // the bookings themselves are not listed. For example, bookings B1 and B2 that
                // both name S1 give one row built from S1.
                if (group.Count() > 1 && serviceRecordMap.TryGetValue(group.Key, out var serviceRecord))
                {
                    return new List<CrewTraingBookingDetails>() { serviceRecord.MapToTrainingBookingDetails(movementTypeMap.ContainsKey(serviceRecord.StsId) ? movementTypeMap[serviceRecord.StsId] : null) };
                }
                var trainingRecord = group.First();

                // A single booking whose service record exists yields exactly one row, and
                // CompareServiceRecords decides whether the booking or the service record is
                // shown.
                if (serviceRecordMap.TryGetValue(group.Key, out var serviceRecord1))
                {
                    return new List<CrewTraingBookingDetails>() { trainingRecord.CompareServiceRecords(serviceRecord1, crewMovementTypesResponses) };
                }

                // Bookings whose ServiceRecordId matches no service record are passed through here,
                // since step 4 does not pick them up.
                return group.Select(x => x.MapToTrainingBookingDetails());
            }).ToList();
        }

        // --- 3. Handle serviceRecords that aren’t linked to any training booking ---
        HashSet<string?> linkServiceRecordsWithTrainingBooking = new HashSet<string>(
            trainingBookingRecords?.Where(x => x.Request != null
            && !string.IsNullOrWhiteSpace(x.Request.ServiceRecordId))
                       .Select(y => y.Request.ServiceRecordId
            ) ?? Enumerable.Empty<string>());

        List<CrewTraingBookingDetails?> result2 = [];
        if (serviceRecords != null && serviceRecords.Any())
        {
            // The set uses the same booking filter as step 2, so every service id that step 2
            // grouped is excluded here and no service record appears twice.
            result2 = serviceRecords.Where(srv => !linkServiceRecordsWithTrainingBooking.Contains(srv.ServiceId))
                .Select(srv => srv.MapToTrainingBookingDetails(movementTypeMap.ContainsKey(srv.StsId) ? movementTypeMap[srv.StsId] : null))
                .ToList();
        }

        // --- 4. Handle trainingBookingRecords with null or empty ServiceRecordId ---
        if (trainingBookingRecords != null)
        {
            // This filter is the complement of step 2's, so each booking falls into exactly one
            // step.
            var result3 = trainingBookingRecords
                .Where(x => x.Request == null || (x.Request != null && string.IsNullOrWhiteSpace(x.Request.ServiceRecordId)))
                .Select(x => x.MapToTrainingBookingDetails())
                .ToList();
            return result1.Concat(result2).Concat(result3).Where(r => r != null).ToList();
        }
        else { return result1.Concat(result2).Where(r => r != null).ToList(); }
    }

    // --- Private helper methods ---

    private static CrewTraingBookingDetails CompareServiceRecords(this SeafarerCalenderEventDetailsResponse trainingRecord, CrewServiceDetailResponse serviceRecord, List<CrewMovementTypesResponse> crewMovementTypesResponses)
    {
        if (trainingRecord == null || serviceRecord == null) return null;
        var movementTypeMap = crewMovementTypesResponses?.ToDictionary(mt => mt.StsId, mt => mt.StatusShortCode) ?? new Dictionary<string, string>();
        // Only calendar dates are compared, not times, and all four dates must be present. For
        // example, a booking from 09:00 on day 3 to 17:00 on day 5 matches a service running day 3
        // to day 5 and is shown as the booking. A booking ending on day 4, or any missing date,
        // gives the service row instead.
        if (serviceRecord.ServiceStartDate.HasValue
            && serviceRecord.ServiceEndDate.HasValue
            && trainingRecord.StartDateTime.HasValue
            && trainingRecord.EndDateTime.HasValue
            && trainingRecord.StartDateTime.Value.Date == serviceRecord.ServiceStartDate.Value.Date
            && trainingRecord.EndDateTime.Value.Date == serviceRecord.ServiceEndDate.Value.Date)
        {
            return trainingRecord.MapToTrainingBookingDetails();
        }
        return serviceRecord.MapToTrainingBookingDetails(movementTypeMap.ContainsKey(serviceRecord.StsId) ? movementTypeMap[serviceRecord.StsId] : null);
    }

    /// <summary>
    /// Service status is the short code passed in, which is null when the record's StsId has no
    /// movement type. PlanningStatusId is taken from CsaId.
    /// </summary>
    private static CrewTraingBookingDetails MapToTrainingBookingDetails(this CrewServiceDetailResponse serviceRecord, string serviceStatus)
    {
        if (serviceRecord == null) return null;
        return new CrewTraingBookingDetails
        {
            CrewId = serviceRecord.CrewId,
            StartDateTime = serviceRecord.ServiceStartDate,
            EndDateTime = serviceRecord.ServiceEndDate,
            ServiceStatus = serviceStatus,
            PlanningStatusId = serviceRecord.CsaId,
            VesselId = serviceRecord.VesselId,
            TrainingType = "Service Record"
        };
    }

    /// <summary>
    /// A training booking as a row of the list: the crew member, the booked dates and the vessel of its
    /// service, if any.
    /// </summary>
    private static CrewTraingBookingDetails MapToTrainingBookingDetails(this SeafarerCalenderEventDetailsResponse trainingRecord)
    {
        // CrewId and VesselId use null-conditional access, so a booking without crew or service
        // detail still gives a row with those fields null. No ServiceStatus or PlanningStatusId is
        // set.
        if (trainingRecord == null) return null;
        return new CrewTraingBookingDetails
        {
            CrewId = trainingRecord.CrewDetail?.CrewId,
            StartDateTime = trainingRecord.StartDateTime,
            EndDateTime = trainingRecord.EndDateTime,
            VesselId = trainingRecord.CrewServiceDetail?.VesselId,
            TrainingType = "Training Booking"
        };
    }
}
