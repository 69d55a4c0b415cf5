/*
 * Converts STOMP frames to and from their text form: a command line, key:value header lines, a
 * blank line, the body and a closing NUL.
 */
using System;
using System.IO;
using System.Text;

namespace CalteVik.Stomp
{
    internal class StompFrameConverter
    {
        /// <summary>
        /// Serialized
        /// </summary>
        public string ConvertStompFrameToString(StompFrame frame)
        {
            if (frame == null) throw new ArgumentNullException(nameof(frame));
            var sb = new StringBuilder();
            // For example, SUBSCRIBE with the header destination:t and no body gives
            // "SUBSCRIBE\ndestination:t\n\n\0".
            sb.Append($"{frame.Command}\n");
            foreach (var kvp in frame.Headers)
            {
                sb.Append(kvp.Key + ":" + kvp.Value + "\n");
            }

            sb.Append("\n");
            if (!string.IsNullOrEmpty(frame.Body)) sb.Append(frame.Body);
            sb.Append("\0");
            return sb.ToString();
        }

        /// <summary>
        /// Deserialized
        /// </summary>
        public StompFrame ConvertStringToStompFrame(string message)
        {
            var reader = new StringReader(message);
            // Enum.TryParse is case-sensitive here, so an unknown, lowercase or empty first line
            // yields null.
            if (!Enum.TryParse(reader.ReadLine(), out StompCommand command)) return null;
            var frame = new StompFrame(command);
            while (true)
            {
                var input = reader.ReadLine();
                if (input == null || string.IsNullOrEmpty(input))
                {
                    // End of headers
                    break;
                }

                // Split on the first colon only, so "a:b:c" stores "b:c" for key
                // "a".
                var splitHeader = input.Split(new[] { ':' }, 2);
                // Lines without a colon are skipped, and a repeated key keeps its last value.
                if (splitHeader.Length >= 2)
                {
                    frame.Headers[splitHeader[0]] = splitHeader[1];
                }
            }

            // Strips the NUL terminator along with any trailing whitespace, so a body that ends in
            // spaces or newlines loses them.
            frame.Body = reader.ReadToEnd().TrimEnd('\0', '\r', '\n', '\t', ' ');

            return frame;
        }
    }
}
