/*
 * Declares a client for retrieving SIRE and operator inspection data, with every retrieval
 * returned as a string. The two start methods return a bool and take an optional URL. Retrieval
 * methods ending in ForOffice take account, login and password on each call, and the SIRE ones
 * also take a token, while the other retrieval methods take no credentials.
 */
using System;

namespace EvraTo.DataServices.Shared.Interfaces
{
    public interface ISireService
    {
        bool ServiceStarted();
        bool StartWebServiceSession(string AccountNumber, string LoginName, string Password, string URL = "");
        string RetrieveInspectionsForOffice(DateTime startDate, DateTime endDate, string account, string login, string password);
        string RetrieveInspections(DateTime startDate, DateTime endDate, string VesselName = "");
        string RetrieveOperatorInspectionForOffice(string documentKey, string documentType, string account, string login, string password);
        string RetrieveOperatorInspection(string documentKey, string documentType);
        bool StartSIREClient(string Token, string URL = "");
        string RetreiveSIREInspectionsForOffice(DateTime StartDt, DateTime EndDt, string account, string login, string password, string token, string VesselName = "");
        string RetrieveSIREInspections(DateTime startDate, DateTime endDate, string VesselName = "");
        string RetrieveOperatorSIREInspection(string documentKey, string documentType);
        string RetrieveOperatorSIREInspectionForOffice(string documentKey, string documentType, string account, string login, string password,string token);
    }
}
