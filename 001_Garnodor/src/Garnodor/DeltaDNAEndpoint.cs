namespace Garnodor
{
    /// <summary>
    /// Analytics backend (DeltaDNA): prints every event it is sent, as BigqueryEndpoint does.
    /// </summary>
    public class DeltaDNAEndpoint : BigqueryEndpoint
    {
        public override EndpointType GetLoggerType() => EndpointType.DeltaDNA;
    }
}
