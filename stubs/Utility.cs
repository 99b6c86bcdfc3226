// Stand-in for the host's utilities: the IP address and number conversions that the validators call.
using System.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// Converts "a.b.c.d" (four decimal fields 0-255, leading zeros allowed) to one uint, the
        /// first field in the highest byte; any other text gives 0.
        /// </summary>
        public static uint ConvertIPStringToUINT(string ipAddress)
        {
            var fields = ipAddress?.Split('.');
            if (fields == null || fields.Length != 4)
            {
                return 0;
            }

            uint value = 0;
            foreach (var field in fields)
            {
                if (!byte.TryParse(field, NumberStyles.None, CultureInfo.InvariantCulture, out var fieldValue))
                {
                    return 0;
                }
                value = (value << 8) | fieldValue;
            }

            return value;
        }

        /// <summary>
        /// Converts a uint back to "a.b.c.d", with no leading zeros.
        /// </summary>
        public static string ConvertUINTToIPString(uint ipAddress)
        {
            return string.Join(".", ipAddress >> 24, (ipAddress >> 16) & 0xFF, (ipAddress >> 8) & 0xFF, ipAddress & 0xFF);
        }

        /// <summary>
        /// Parses decimal text to a ushort; 0 when it does not parse.
        /// </summary>
        public static ushort UInt16Parse(string value)
        {
            return ushort.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var result) ? result : (ushort)0;
        }
    }
}
