/*
 * Reads the user's nation from Windows through kernel32 calls and reduces it to a two-letter code.
 * GetMachineCurrentLocation takes the user's nation geo ID and UI language and asks GetGeoInfo for
 * that ID's GEO_NAME. A two-character result is returned as is, and other results map to fixed
 * codes.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace LanviVo
{
    public static class RegionAndLanguageHelper
    {
        enum GeoClass
        {
            Nation = 16,
            Region = 14,
        }
        /// <summary>
        /// These are geoType values for GetGeoInfo; only GEO_NAME is used here.
        /// </summary>
        private const int GEO_NATION = 0x0001;
        private const int GEO_LATITUDE = 0x0002;
        private const int GEO_LONGITUDE = 0x0003;
        private const int GEO_ISO2 = 0x0004;
        private const int GEO_ISO3 = 0x0005;
        private const int GEO_RFC1766 = 0x0006;
        private const int GEO_LCID = 0x0007;
        private const int GEO_FRIENDLYNAME = 0x0008;
        private const int GEO_OFFICIALNAME = 0x0009;
        private const int GEO_TIMEZONES = 0x000A;
        private const int GEO_OFFICIALLANGUAGES = 0x000B;
        private const int GEO_ISO_UN_NUMBER = 0x000C;
        private const int GEO_PARENT = 0x000D;
        private const int GEO_DIALINGCODE = 0x000E;
        private const int GEO_CURRENCYCODE = 0x000F;
        private const int GEO_CURRENCYSYMBOL = 0x0010;
        private const int GEO_NAME = 0x0011;
        private const int GEO_ID = 0x0012;

        [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetUserGeoID(GeoClass geoClass);

        [DllImport("kernel32.dll")]
        private static extern int GetUserDefaultUILanguage();

        [DllImport("kernel32.dll")]
        private static extern int GetGeoInfo(int geoid, int geoType, StringBuilder lpGeoData, int cchData, int langid);


        /// <summary>
        /// Get current location
        /// </summary>
        public static string GetMachineCurrentLocation()
        {
            try
            {
                int geoId = GetUserGeoID(GeoClass.Nation);
                int langId = GetUserDefaultUILanguage();

                // The capacity of 100 is passed as cchData, so GetGeoInfo writes at most that many
                // characters into sb.
                var sb = new StringBuilder(100);
                GetGeoInfo(geoId, GEO_NAME, sb, sb.Capacity, langId);

                // Each check uses the trimmed text, so a result such as "FR" has length 2 and is
                // returned.
                if (sb.ToString().Trim().Length == 2)
                {
                    return sb.ToString().Trim();
                }
                else if (sb.ToString().Trim() == "419")
                {
                    // Only the exact trimmed text "419" maps to "RU".
                    return "RU";
                }
                else
                {
                    // Any other result, including an empty buffer (length 0), falls back to "US".
                    return "US";
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged with their message and give the same "US" default.
                Log.LibLogWriter(String.Format("Geo NAME : {0}", ex.Message), true);
                return "US";
            }
        }
    }
}
