// Stand-in for the sign-in service that the main program's SignInService client calls (setting "SignInService"):
// it answers POST api/v1/SignInService/SignIn with a new access token when the user name and password are both
// given, and with 401 Unauthorized when either is empty. It issues tokens only; it checks no password and serves no data.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SignInService
{
    internal static class Program
    {
        private const string Route = "/api/v1/SignInService/SignIn";

        /// <summary>
        /// Listens on the address given as the first argument (by default http://127.0.0.1:5081/) until stopped.
        /// </summary>
        private static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "http://127.0.0.1:5081/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(address);
                listener.Start();
                Console.WriteLine("Sign-in stand-in listening on " + address + " (Ctrl+C stops it).");
                while (true)
                {
                    var context = listener.GetContext();
                    try
                    {
                        Answer(context, address);
                    }
                    catch (Exception ex) when (ex is IOException || ex is HttpListenerException)
                    {
                        Console.WriteLine("Answer failed: " + ex.Message);
                    }
                }
            }
        }

        private static void Answer(HttpListenerContext context, string address)
        {
            var request = context.Request;
            string userName = null;
            string password = null;
            var isSignIn = request.HttpMethod == "POST" && request.Url.AbsolutePath.Equals(Route, StringComparison.OrdinalIgnoreCase);
            if (isSignIn)
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    try
                    {
                        var body = JObject.Parse(reader.ReadToEnd());
                        userName = (string)body["UserName"];
                        password = (string)body["Password"];
                    }
                    catch (JsonException)
                    {
                    }
                }
            }

            var response = context.Response;
            if (!isSignIn)
            {
                response.StatusCode = (int)HttpStatusCode.NotFound;
            }
            else if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                response.StatusCode = (int)HttpStatusCode.Unauthorized;
                Console.WriteLine("Refused a sign-in without user name or password.");
            }
            else
            {
                var token = new JObject
                {
                    ["Url"] = address,
                    ["Token"] = Guid.NewGuid().ToString("N"),
                    ["TokenType"] = "Bearer",
                    ["ExpiresIn"] = 0,
                    ["Issued"] = DateTime.Now
                };
                var bytes = Encoding.UTF8.GetBytes(token.ToString(Formatting.None));
                response.ContentType = "application/json";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                Console.WriteLine("Issued a token to " + userName + ".");
            }

            response.Close();
        }
    }
}
