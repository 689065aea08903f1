/*
 * Response body for HTTP 400 replies to deserialization errors, holding one text message.
 */
namespace CityServer.API.Core
{
    public class BadRequestErrorMessage
    {
        public string Message
        {
            get;
            set;
        }
    }
}
