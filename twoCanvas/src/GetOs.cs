using System;

namespace twoCanvas
{
    /// <summary>
    /// Names the running Windows version as "Windows XP-", "Windows Vista-", "Windows 7-" or
    /// "Windows 8-" (8 and later), the form btn_PenEffectShowTime compares with.
    /// </summary>
    public class GetOs
    {
        public string getOs()
        {
            Version v = Environment.OSVersion.Version;
            string name;
            if (v.Major == 5)
            {
                name = "XP";
            }
            else if (v.Major == 6 && v.Minor == 0)
            {
                name = "Vista";
            }
            else if (v.Major == 6 && v.Minor == 1)
            {
                name = "7";
            }
            else
            {
                name = "8";
            }
            return "Windows " + name + "-";
        }
    }
}
