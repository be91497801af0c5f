/*
 * Analytics backend kinds. Members are numbered by position, so their order matters.
 */
using UnityEngine;

namespace Garnodor
{
    public enum EndpointType
    {
        Bigquery,
        All,
        DeltaDNA
    }
}
