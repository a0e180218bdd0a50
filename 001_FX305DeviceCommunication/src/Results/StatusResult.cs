/*
 * Wraps a reply that carries only the base status fields, with DataBytes available raw.
 */
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Results
{
    public class StatusResult : Response
    {
        public static StatusResult Create(IReadOnlyList<byte> response)
        {
            return new StatusResult(response);
        }

        private StatusResult(IReadOnlyList<byte> response)
            : base(response)
        { }
    }
}
