/*
 * Handles service errors in WCF: HandleError logs each exception's message, inner exception and
 * stack trace, while ProvideFault turns JSON or data-contract deserialization failures into an
 * HTTP 400 reply with a JSON body and leaves the fault unchanged for any other exception.
 */
using System.Net;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Runtime.Serialization;
using System;

namespace CityServer.API.Core
{
    public class ErrorHandler : IErrorHandler
    {
        public bool HandleError(Exception error)
        {
            BLL.Core.Logger.TraceLogST(error.Message + "\r\n" + error.InnerException + "\r\n" + error.StackTrace);

            // Returning true tells WCF the error is handled, so the session and instance context
            // are not aborted.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            if (error is SerializationException || error is Newtonsoft.Json.JsonReaderException)
            {
                fault = Message.CreateMessage(version, "", new BadRequestErrorMessage { Message = "Deserialization error" }, new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(BadRequestErrorMessage)));
                var jsonFormat = new WebBodyFormatMessageProperty(WebContentFormat.Json);
                // Without this property the web encoder would not know to write the body as JSON.
                fault.Properties.Add(WebBodyFormatMessageProperty.Name, jsonFormat);
                var rmp = new HttpResponseMessageProperty
                {
                    StatusCode = HttpStatusCode.BadRequest,
                    StatusDescription = "Deserialization error"
                };
                fault.Properties.Add(HttpResponseMessageProperty.Name, rmp);
            }
        }
    }
}
