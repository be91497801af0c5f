namespace Garnodor
{
    /// <summary>
    /// Analytics backend (DeltaDNA): prints every event it is sent, as Endpoint0 does.
    /// </summary>
    public class Endpoint1 : Endpoint0
    {
        public override EndpointType GetLoggerType() => EndpointType.DeltaDNA;
    }
}
