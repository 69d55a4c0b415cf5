/*
 * Holds one STOMP frame as a command, a header map and an optional body, the shape the converter
 * writes and reads.
 */
using System.Collections.Generic;

namespace CalteVik.Stomp
{
    internal class StompFrame
    {
        public StompFrame(StompCommand command)
        {
            Command = command;
            Headers = new Dictionary<string, string>();
        }

        public StompCommand Command { get; set; }
        public IDictionary<string, string> Headers { get; }
        public string Body { get; set; }
    }
}
