/*
 * A reply that carries only the main status, sub status and data split out by Response, with no
 * fields of its own.
 */
using System.Collections.Generic;

namespace FX973_DeviceCommunication.Results
{
    public class StatusResult : Response
    {
        public static StatusResult Create(IReadOnlyList<byte> response)
        {
            return new StatusResult(response);
        }

        private StatusResult(IReadOnlyList<byte> response) : base(response)
        {
        }
    }
}
