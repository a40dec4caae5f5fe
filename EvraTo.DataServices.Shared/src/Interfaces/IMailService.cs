/*
 * Sends ShipSureEmail messages, optionally with a SendGrid API key, returning a bool, and deletes
 * a message's attachments.
 */
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Interfaces
{
    public interface IMailService
    {
        bool Send(ShipSureEmail message);
        bool Send(ShipSureEmail message, string sendGridAccessApiKey);

        void DeleteAttachments(ShipSureEmail message);
    }
}
