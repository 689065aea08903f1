/*
 * Hosts a WCF REST service at the URL given as the first argument, or at a default local address.
 * A POST to "cities" has its raw request body parsed as JSON into a City, which is returned as the
 * JSON response. RawContentTypeMapper makes the body arrive as a Stream, and ErrorHandlerBehavior
 * attaches an ErrorHandler to the endpoint's channel dispatcher.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using Newtonsoft.Json;

namespace CityServer.API.Core
{
    public class City
    {
        public string Name { get; set; }
    }

    [ServiceContract]
    public class CityService
    {
        [OperationContract, WebInvoke(UriTemplate = "cities", ResponseFormat = WebMessageFormat.Json)]
        public City Add(Stream body)
        {
            // The whole body is read into a string before parsing, so the full request is held in
            // memory.
            return JsonConvert.DeserializeObject<City>(new StreamReader(body).ReadToEnd());
        }
    }

    public class RawContentTypeMapper : WebContentTypeMapper
    {
        public override WebContentFormat GetMessageFormatForContentType(string contentType)
        {
            // Mapping every content type to Raw is what lets Add take the body as an unparsed
            // Stream parameter.
            return WebContentFormat.Raw;
        }
    }

    public class ErrorHandlerBehavior : WebHttpBehavior
    {
        protected override void AddServerErrorHandlers(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new ErrorHandler());
        }
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            var host = new WebServiceHost(typeof(CityService), new Uri(args.Length > 0 ? args[0] : "http://localhost:8080/"));
            // The empty relative address puts the endpoint at the base URI, so the operation
            // answers at base plus "cities".
            host.AddServiceEndpoint(typeof(CityService), new WebHttpBinding { ContentTypeMapper = new RawContentTypeMapper() }, "").Behaviors.Add(new ErrorHandlerBehavior());
            host.Open();
            Console.WriteLine("Listening; Enter stops.");
            // The host stays open until Enter is pressed.
            Console.ReadLine();
        }
    }
}
