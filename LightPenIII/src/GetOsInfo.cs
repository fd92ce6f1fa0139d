using System;

namespace LightPenIII
{
    public class GetOsInfo
    {
        /// <summary>
        /// "XP" for 5.x, "Vista" for 6.0, "7" for 6.1 and "8" for Windows 8 and later.
        /// </summary>
        public string getOSLegacy()
        {
            Version v = Environment.OSVersion.Version;
            if (v.Major < 6)
            {
                return "XP";
            }
            if (v.Major == 6 && v.Minor == 0)
            {
                return "Vista";
            }
            if (v.Major == 6 && v.Minor == 1)
            {
                return "7";
            }
            return "8";
        }

        /// <summary>64 on a 64-bit Windows, else 32.</summary>
        public int getOSArchitectureLegacy()
        {
            return Environment.Is64BitOperatingSystem ? 64 : 32;
        }
    }
}
