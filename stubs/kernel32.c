/* Stand-in for Windows' kernel32 geo calls (GetUserGeoID, GetUserDefaultUILanguage,
 * GetGeoInfo), for running the library off Windows. The user's location is the
 * territory of the process's locale: LC_ALL, else LANG ("en_GB.UTF-8" gives GB). */
#include <stdlib.h>
#include <string.h>

#define GEO_NAME 0x11
#define GEOID_NOT_AVAILABLE -1

/* A geo id holds the territory's characters, one a byte, so GetGeoInfo reads it back. */
int GetUserGeoID(int geoClass)
{
    const char *locale = getenv("LC_ALL");
    if (locale == NULL || *locale == '\0')
        locale = getenv("LANG");
    if (locale == NULL || (locale = strchr(locale, '_')) == NULL)
        return GEOID_NOT_AVAILABLE;

    int geoId = 0;
    size_t length = strcspn(++locale, ".@");
    if (length == 0 || length > 3)
        return GEOID_NOT_AVAILABLE;
    for (size_t i = 0; i < length; i++)
        geoId |= (unsigned char)locale[i] << (8 * i);
    return geoId;
}

int GetUserDefaultUILanguage(void)
{
    return 0x0409;
}

int GetGeoInfo(int geoid, int geoType, char *lpGeoData, int cchData, int langid)
{
    if (geoType != GEO_NAME || geoid <= 0 || cchData < 1)
        return 0;

    int count = 0;
    while (count < 3 && count < cchData - 1 && (geoid >> (8 * count)) & 0xFF)
    {
        lpGeoData[count] = (char)((geoid >> (8 * count)) & 0xFF);
        count++;
    }
    lpGeoData[count] = '\0';
    return count + 1;
}
