// Stand-in for HelloSign's signer of a request: an e-mail address and a name.
namespace HelloSign
{
    public class Signer
    {
        public Signer(string emailAddress, string name)
        {
            EmailAddress = emailAddress;
            Name = name;
        }

        public string EmailAddress { get; private set; }

        public string Name { get; private set; }
    }
}
