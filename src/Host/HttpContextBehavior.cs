using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Web;

// Stands in for IIS's ASP.NET compatibility mode, which Mono's WCF host lacks: for each call it sets
// HttpContext.Current from the request's address, so the operations read the Ticket of its query string.
// Web.config registers it on the endpoint.
public class HttpContextBehavior : BehaviorExtensionElement, IEndpointBehavior, ICallContextInitializer
{
    public override Type BehaviorType => typeof(HttpContextBehavior);

    protected override object CreateBehavior() => new HttpContextBehavior();

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
        foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
            operation.CallContextInitializers.Add(this);
    }

    public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
    {
        Uri uri = message.Headers.To;
        HttpContext.Current = new HttpContext(new HttpRequest("", uri.GetLeftPart(UriPartial.Path), uri.Query.TrimStart('?')), new HttpResponse(TextWriter.Null));
        return null;
    }

    public void AfterInvoke(object correlationState)
    {
        HttpContext.Current = null;
    }

    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

    public void Validate(ServiceEndpoint endpoint) { }
}
