// Stand-in for HelloSign's Client: holds the API key; sending needs the e-signature service, which this build does not reach.
using System;

namespace HelloSign
{
    public class Client
    {
        private readonly string _apiKey;

        public Client(string apiKey)
        {
            _apiKey = apiKey;
        }

        public SignatureRequest SendSignatureRequest(SignatureRequest request, string clientId = null)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            throw new NotSupportedException("The e-signature service is not available in this build.");
        }
    }
}
