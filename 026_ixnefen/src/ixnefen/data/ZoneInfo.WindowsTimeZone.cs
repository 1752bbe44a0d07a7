/*
 * Maps the machine's local Windows time zone ID, together with the region of the calling thread's
 * culture, to one or more tz database zone names. The method first turns the thread's culture into
 * a specific culture and derives a two-letter region code from its LCID. It then reads
 * TimeZoneInfo.Local.Id. These two strings select one branch of a long if/else chain keyed on
 * exact (Windows ID, region) pairs. The result is a single tz name, several names in one
 * space-separated string, or null when no region can be derived or no pair matches. Nothing is
 * cached, so every call reads the culture and local zone again.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ixnefen.data
{
    public partial class ZoneInfo
    {
        /// <summary>
        /// Static and keeps no state: the answer depends only on the calling thread's current
        /// culture and on TimeZoneInfo.Local. Two threads with different cultures can therefore get
        /// different answers on the same machine. Callers must handle three shapes of result: a
        /// single name, a space-separated list of names, or null. Null comes back both when the
        /// region lookup fails and when the (ID, region) pair has no branch.
        /// </summary>
        private static string convertWindowTimeZonetoTimeZoneID(string name)
        {
            // CurrentCulture belongs to the thread, so the region used below follows whatever
            // culture the calling thread has set. It is not read from the operating system's
            // regional setting.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            // A neutral culture names only a language (for example "fr") and has no country, and
            // RegionInfo cannot be built from it. It is therefore widened to a specific culture
            // before the region is read.
            if (currentCulture.IsNeutralCulture)
            {
                // CreateSpecificCulture picks a default country for the two-letter language, for
                // example a French culture for "fr". This call sits outside the try below, so any
                // exception it raises reaches the caller instead of turning into a null result.
                currentCulture = CultureInfo.CreateSpecificCulture(currentCulture.TwoLetterISOLanguageName);
            }
            // Starts as null on purpose: if RegionInfo construction throws, the variable keeps
            // this value, and the check after the try turns it into a null return.
            string regionName = null;
            // Only the RegionInfo construction is guarded, and the catch accepts every exception
            // type.
            try
            {
                // The region comes from the culture's LCID, not its name. For a thread culture of
                // fr-FR this yields "FR". Paired with a local ID of "Romance Standard Time", that
                // later selects Europe/Paris.
                regionName = new RegionInfo(currentCulture.LCID).TwoLetterISORegionName;
            }
            catch
            {
                // The exception is swallowed whatever happens. With Debug.TRACE set, the method
                // name and the LCID that failed are passed to Debug.logMethod; otherwise nothing
                // is recorded and control falls through to the null check.
                if (Debug.TRACE)
                {
                    // The LCID is boxed into a one-element object array, so logMethod receives it
                    // as its only argument value next to the method label.
                    Debug.logMethod("convertWindowTimeZonetoTimeZoneID, ", new object[] { currentCulture.LCID });
                }
            }
            // Every test below calls regionName.Equals, which would throw a NullReferenceException
            // on a null reference. The method therefore returns before reaching the chain when no
            // region was found.
            if (regionName == null)
            {
                // Null here means "region unknown", which callers cannot tell apart from the "no
                // mapping" null of the final else.
                return null;
            }
            // On Windows, Local.Id is a Windows zone ID such as "Eastern Standard Time". Where the
            // runtime reports a tz database ID instead, none of the Windows strings below match
            // and the final else yields null. Every comparison uses string.Equals, which is
            // ordinal and case-sensitive, so spelling, spacing and punctuation must match exactly.
            string id = TimeZoneInfo.Local.Id;
            // The chain is grouped by Windows ID. In each group, a "001" entry gives the default
            // zone for that ID and two-letter entries give one country's zone or zones; some
            // groups also end with a "ZZ" entry. The first true condition wins and later ones are
            // not evaluated. Matching is sequential, so a pair near the end is reached only after
            // every earlier condition has been tested.
            if (id.Equals("AUS Central Standard Time") && regionName.Equals("001"))
            {
                // "001" is the region code for the world as a whole, so this branch gives the zone
                // used for the Windows ID regardless of country. For this ID the only other
                // branch, "AU", returns the same single name.
                name = "Australia/Darwin";
            }
            else if (id.Equals("AUS Central Standard Time") && regionName.Equals("AU"))
            {
                // With an Australian culture the result is the same as the world default, so for
                // this ID the region decides only between this name and null.
                name = "Australia/Darwin";
            }
            else if (id.Equals("AUS Eastern Standard Time") && regionName.Equals("001"))
            {
                // For "AUS Eastern Standard Time" the world default is one name, while an
                // Australian culture, in the next branch, gets two.
                name = "Australia/Sydney";
            }
            else if (id.Equals("AUS Eastern Standard Time") && regionName.Equals("AU"))
            {
                // Several names are returned as one string with single spaces between them. Here
                // the first name equals the "001" result. A caller that needs one zone can split
                // on ' ' and take element 0, which gives Australia/Sydney.
                name = "Australia/Sydney Australia/Melbourne";
            }
            else if (id.Equals("Afghanistan Standard Time") && regionName.Equals("001"))
            {
                // "Afghanistan Standard Time" has only a world branch and an "AF" branch, and both
                // give the same name. Any other region, for example "US", passes every later test
                // and ends in the final else, so the method returns null.
                name = "Asia/Kabul";
            }
            else if (id.Equals("Afghanistan Standard Time") && regionName.Equals("AF"))
            {
                // Identical to the world default above; the separate branch exists only because
                // each condition matches exactly one region string.
                name = "Asia/Kabul";
            }
            else if (id.Equals("Alaskan Standard Time") && regionName.Equals("001"))
            {
                // The world default for "Alaskan Standard Time" is a single name, while a US
                // culture gets a list.
                name = "America/Anchorage";
            }
            else if (id.Equals("Alaskan Standard Time") && regionName.Equals("US"))
            {
                // A US culture receives five names in one string. Splitting on spaces and taking
                // element 0 gives America/Anchorage, the same as the "001" result.
                name = "America/Anchorage America/Juneau America/Nome America/Sitka America/Yakutat";
            }
            else if (id.Equals("Arab Standard Time") && regionName.Equals("001"))
            {
                // "Arab Standard Time" is split by country: five country codes (BH, KW, QA, SA,
                // YE) each get their own name, and the world default equals the "SA" result.
                name = "Asia/Riyadh";
            }
            else if (id.Equals("Arab Standard Time") && regionName.Equals("BH"))
            {
                // Each country branch under this ID returns exactly one name; none of them returns
                // a list.
                name = "Asia/Bahrain";
            }
            else if (id.Equals("Arab Standard Time") && regionName.Equals("KW"))
            {
                name = "Asia/Kuwait";
            }
            else if (id.Equals("Arab Standard Time") && regionName.Equals("QA"))
            {
                name = "Asia/Qatar";
            }
            else if (id.Equals("Arab Standard Time") && regionName.Equals("SA"))
            {
                name = "Asia/Riyadh";
            }
            else if (id.Equals("Arab Standard Time") && regionName.Equals("YE"))
            {
                name = "Asia/Aden";
            }
            else if (id.Equals("Arabian Standard Time") && regionName.Equals("001"))
            {
                // "Arabian Standard Time" is a different exact string from "Arab Standard Time"
                // and "Arabic Standard Time", so each of the three has its own region list. Here
                // the world default equals the "AE" result.
                name = "Asia/Dubai";
            }
            else if (id.Equals("Arabian Standard Time") && regionName.Equals("AE"))
            {
                name = "Asia/Dubai";
            }
            else if (id.Equals("Arabian Standard Time") && regionName.Equals("OM"))
            {
                // A culture with region "OM" gets its own name, which differs from the world
                // default.
                name = "Asia/Muscat";
            }
            else if (id.Equals("Arabian Standard Time") && regionName.Equals("ZZ"))
            {
                // "ZZ" selects a fixed-offset Etc zone instead of a city. In tz database naming
                // the sign is inverted, so Etc/GMT-4 means four hours ahead of UTC.
                name = "Etc/GMT-4";
            }
            else if (id.Equals("Arabic Standard Time") && regionName.Equals("001"))
            {
                // "Arabic Standard Time" has only a world branch and an "IQ" branch, both
                // returning the same name. Every other region ends in null.
                name = "Asia/Baghdad";
            }
            else if (id.Equals("Arabic Standard Time") && regionName.Equals("IQ"))
            {
                name = "Asia/Baghdad";
            }
            else if (id.Equals("Argentina Standard Time") && regionName.Equals("001"))
            {
                // The world default for "Argentina Standard Time" is a single name; an "AR"
                // culture gets the long list below.
                name = "America/Buenos_Aires";
            }
            else if (id.Equals("Argentina Standard Time") && regionName.Equals("AR"))
            {
                // An Argentine culture gets twelve names in one string, with America/Buenos_Aires
                // first, matching the "001" result. Callers must not treat the string as a single
                // ID.
                name = "America/Buenos_Aires America/Argentina/La_Rioja America/Argentina/Rio_Gallegos America/Argentina/Salta America/Argentina/San_Juan America/Argentina/San_Luis America/Argentina/Tucuman America/Argentina/Ushuaia America/Catamarca America/Cordoba America/Jujuy America/Mendoza";
            }
            else if (id.Equals("Atlantic Standard Time") && regionName.Equals("001"))
            {
                // "Atlantic Standard Time" covers "BM", "CA" and "GL" besides the world default.
                // The "CA" branch is the only one of these that returns several names.
                name = "America/Halifax";
            }
            else if (id.Equals("Atlantic Standard Time") && regionName.Equals("BM"))
            {
                name = "Atlantic/Bermuda";
            }
            else if (id.Equals("Atlantic Standard Time") && regionName.Equals("CA"))
            {
                // A Canadian culture gets four names, with America/Halifax first, the same as the
                // world default.
                name = "America/Halifax America/Glace_Bay America/Goose_Bay America/Moncton";
            }
            else if (id.Equals("Atlantic Standard Time") && regionName.Equals("GL"))
            {
                // Region "GL" appears under four Windows IDs in this chain: Atlantic, Azores,
                // Greenland and UTC. Each gives a different name, so the Windows ID, not the
                // region alone, selects the result.
                name = "America/Thule";
            }
            else if (id.Equals("Azerbaijan Standard Time") && regionName.Equals("001"))
            {
                // "Azerbaijan Standard Time" maps the world and "AZ" to the same single name; all
                // other regions get null.
                name = "Asia/Baku";
            }
            else if (id.Equals("Azerbaijan Standard Time") && regionName.Equals("AZ"))
            {
                name = "Asia/Baku";
            }
            else if (id.Equals("Azores Standard Time") && regionName.Equals("001"))
            {
                // For "Azores Standard Time" the world default and "PT" give the same name, while
                // "GL" gets a different one.
                name = "Atlantic/Azores";
            }
            else if (id.Equals("Azores Standard Time") && regionName.Equals("GL"))
            {
                // One of the four different Greenland results; the choice depends on the Windows
                // ID.
                name = "America/Scoresbysund";
            }
            else if (id.Equals("Azores Standard Time") && regionName.Equals("PT"))
            {
                name = "Atlantic/Azores";
            }
            else if (id.Equals("Bahia Standard Time") && regionName.Equals("001"))
            {
                // "Bahia Standard Time" has only world and "BR" branches, both with the same name.
                // "BR" also appears under several other Brazilian Windows IDs, each with its own
                // names.
                name = "America/Bahia";
            }
            else if (id.Equals("Bahia Standard Time") && regionName.Equals("BR"))
            {
                name = "America/Bahia";
            }
            else if (id.Equals("Bangladesh Standard Time") && regionName.Equals("001"))
            {
                // For "Bangladesh Standard Time" the world default matches "BD", and "BT" gets its
                // own name.
                name = "Asia/Dhaka";
            }
            else if (id.Equals("Bangladesh Standard Time") && regionName.Equals("BD"))
            {
                name = "Asia/Dhaka";
            }
            else if (id.Equals("Bangladesh Standard Time") && regionName.Equals("BT"))
            {
                name = "Asia/Thimphu";
            }
            else if (id.Equals("Canada Central Standard Time") && regionName.Equals("001"))
            {
                // For "Canada Central Standard Time" the world default is one name, and a Canadian
                // culture gets two.
                name = "America/Regina";
            }
            else if (id.Equals("Canada Central Standard Time") && regionName.Equals("CA"))
            {
                // The first of the two names equals the "001" result.
                name = "America/Regina America/Swift_Current";
            }
            else if (id.Equals("Cape Verde Standard Time") && regionName.Equals("001"))
            {
                // "Cape Verde Standard Time" maps the world and "CV" to the same name and has a
                // "ZZ" fixed-offset entry.
                name = "Atlantic/Cape_Verde";
            }
            else if (id.Equals("Cape Verde Standard Time") && regionName.Equals("CV"))
            {
                name = "Atlantic/Cape_Verde";
            }
            else if (id.Equals("Cape Verde Standard Time") && regionName.Equals("ZZ"))
            {
                // Because tz Etc names invert the sign, Etc/GMT+1 means one hour behind UTC.
                name = "Etc/GMT+1";
            }
            else if (id.Equals("Caucasus Standard Time") && regionName.Equals("001"))
            {
                // "Caucasus Standard Time" has only a world branch and an "AM" branch, both
                // returning the same name.
                name = "Asia/Yerevan";
            }
            else if (id.Equals("Caucasus Standard Time") && regionName.Equals("AM"))
            {
                name = "Asia/Yerevan";
            }
            else if (id.Equals("Cen. Australia Standard Time") && regionName.Equals("001"))
            {
                // The ID string begins with the abbreviation "Cen." including the period. Since
                // Equals is exact, a spelled-out form would not match and would end in null.
                name = "Australia/Adelaide";
            }
            else if (id.Equals("Cen. Australia Standard Time") && regionName.Equals("AU"))
            {
                // An Australian culture gets two names; the first equals the world default.
                name = "Australia/Adelaide Australia/Broken_Hill";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("001"))
            {
                // "Central America Standard Time" lists seven country codes plus "ZZ". The world
                // default equals the "GT" result.
                name = "America/Guatemala";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("BZ"))
            {
                name = "America/Belize";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("CR"))
            {
                name = "America/Costa_Rica";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("EC"))
            {
                // Region "EC" also appears under "SA Pacific Standard Time" with a different name,
                // so an Ecuadorian culture gets this result only when the machine's zone is this
                // ID.
                name = "Pacific/Galapagos";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("GT"))
            {
                name = "America/Guatemala";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("HN"))
            {
                name = "America/Tegucigalpa";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("NI"))
            {
                name = "America/Managua";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("SV"))
            {
                name = "America/El_Salvador";
            }
            else if (id.Equals("Central America Standard Time") && regionName.Equals("ZZ"))
            {
                // The "ZZ" entry here gives Etc/GMT+6, which means six hours behind UTC under the
                // inverted tz sign rule.
                name = "Etc/GMT+6";
            }
            else if (id.Equals("Central Asia Standard Time") && regionName.Equals("001"))
            {
                // "Central Asia Standard Time" covers "AQ", "IO", "KG", "KZ" and "ZZ". Only "KZ"
                // returns more than one name.
                name = "Asia/Almaty";
            }
            else if (id.Equals("Central Asia Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/Vostok";
            }
            else if (id.Equals("Central Asia Standard Time") && regionName.Equals("IO"))
            {
                name = "Indian/Chagos";
            }
            else if (id.Equals("Central Asia Standard Time") && regionName.Equals("KG"))
            {
                name = "Asia/Bishkek";
            }
            else if (id.Equals("Central Asia Standard Time") && regionName.Equals("KZ"))
            {
                // Region "KZ" also appears under "West Asia Standard Time" with three different
                // names; the Windows ID decides which set is returned.
                name = "Asia/Almaty Asia/Qyzylorda";
            }
            else if (id.Equals("Central Asia Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-6 means six hours ahead of UTC; the minus sign in tz Etc names denotes
                // an offset east of Greenwich.
                name = "Etc/GMT-6";
            }
            else if (id.Equals("Central Brazilian Standard Time") && regionName.Equals("001"))
            {
                // For "Central Brazilian Standard Time" the world default is one name, and a
                // Brazilian culture gets two, starting with the same name.
                name = "America/Cuiaba";
            }
            else if (id.Equals("Central Brazilian Standard Time") && regionName.Equals("BR"))
            {
                name = "America/Cuiaba America/Campo_Grande";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("001"))
            {
                // "Central Europe Standard Time" and "Central European Standard Time" are separate
                // exact strings with separate country lists. Neither matches the other, because
                // Equals does no prefix or fuzzy matching.
                name = "Europe/Budapest";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("AL"))
            {
                // Each country branch under this ID returns exactly one name, and the world
                // default equals the "HU" result.
                name = "Europe/Tirane";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("CZ"))
            {
                name = "Europe/Prague";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("HU"))
            {
                name = "Europe/Budapest";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("ME"))
            {
                name = "Europe/Podgorica";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("RS"))
            {
                name = "Europe/Belgrade";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("SI"))
            {
                name = "Europe/Ljubljana";
            }
            else if (id.Equals("Central Europe Standard Time") && regionName.Equals("SK"))
            {
                name = "Europe/Bratislava";
            }
            else if (id.Equals("Central European Standard Time") && regionName.Equals("001"))
            {
                // In "Central European Standard Time" the world default equals the "PL" result;
                // "BA", "HR" and "MK" each get their own single name.
                name = "Europe/Warsaw";
            }
            else if (id.Equals("Central European Standard Time") && regionName.Equals("BA"))
            {
                name = "Europe/Sarajevo";
            }
            else if (id.Equals("Central European Standard Time") && regionName.Equals("HR"))
            {
                name = "Europe/Zagreb";
            }
            else if (id.Equals("Central European Standard Time") && regionName.Equals("MK"))
            {
                name = "Europe/Skopje";
            }
            else if (id.Equals("Central European Standard Time") && regionName.Equals("PL"))
            {
                name = "Europe/Warsaw";
            }
            else if (id.Equals("Central Pacific Standard Time") && regionName.Equals("001"))
            {
                // "Central Pacific Standard Time" covers "AQ", "FM", "NC", "SB", "VU" and "ZZ".
                // The world default equals the "SB" result.
                name = "Pacific/Guadalcanal";
            }
            else if (id.Equals("Central Pacific Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/Macquarie";
            }
            else if (id.Equals("Central Pacific Standard Time") && regionName.Equals("FM"))
            {
                // A "FM" culture gets two names, and the first is not the "001" result. Taking
                // element 0 after a split gives a different zone than the world default.
                name = "Pacific/Ponape Pacific/Kosrae";
            }
            else if (id.Equals("Central Pacific Standard Time") && regionName.Equals("NC"))
            {
                name = "Pacific/Noumea";
            }
            else if (id.Equals("Central Pacific Standard Time") && regionName.Equals("SB"))
            {
                name = "Pacific/Guadalcanal";
            }
            else if (id.Equals("Central Pacific Standard Time") && regionName.Equals("VU"))
            {
                name = "Pacific/Efate";
            }
            else if (id.Equals("Central Pacific Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-11 means eleven hours ahead of UTC.
                name = "Etc/GMT-11";
            }
            else if (id.Equals("Central Standard Time") && regionName.Equals("001"))
            {
                // "Central Standard Time" and "Central Standard Time (Mexico)" are different exact
                // strings. A Mexican culture gets America/Matamoros under the first and a
                // five-name list under the second.
                name = "America/Chicago";
            }
            else if (id.Equals("Central Standard Time") && regionName.Equals("CA"))
            {
                // A Canadian culture gets four names, starting with America/Winnipeg, not the
                // world default America/Chicago.
                name = "America/Winnipeg America/Rainy_River America/Rankin_Inlet America/Resolute";
            }
            else if (id.Equals("Central Standard Time") && regionName.Equals("MX"))
            {
                name = "America/Matamoros";
            }
            else if (id.Equals("Central Standard Time") && regionName.Equals("US"))
            {
                // A US culture gets seven names, with America/Chicago first, the same as the "001"
                // result.
                name = "America/Chicago America/Indiana/Knox America/Indiana/Tell_City America/Menominee America/North_Dakota/Beulah America/North_Dakota/Center America/North_Dakota/New_Salem";
            }
            else if (id.Equals("Central Standard Time") && regionName.Equals("ZZ"))
            {
                // For "ZZ" this group returns a rule-style tz name instead of an Etc fixed-offset
                // name. Eastern, Mountain and Pacific Standard Time do the same for "ZZ".
                name = "CST6CDT";
            }
            else if (id.Equals("Central Standard Time (Mexico)") && regionName.Equals("001"))
            {
                // The parenthesised suffix is part of the ID, so this group is reached only when
                // Local.Id includes " (Mexico)".
                name = "America/Mexico_City";
            }
            else if (id.Equals("Central Standard Time (Mexico)") && regionName.Equals("MX"))
            {
                // A Mexican culture gets five names, with the world default first.
                name = "America/Mexico_City America/Bahia_Banderas America/Cancun America/Merida America/Monterrey";
            }
            else if (id.Equals("China Standard Time") && regionName.Equals("001"))
            {
                // Under "China Standard Time" the world default and the "CN" branch return
                // different single names. A Chinese culture therefore does not get the "001"
                // result here.
                name = "Asia/Shanghai";
            }
            else if (id.Equals("China Standard Time") && regionName.Equals("CN"))
            {
                name = "Asia/Chongqing";
            }
            else if (id.Equals("China Standard Time") && regionName.Equals("HK"))
            {
                // "HK" and "MO" each get their own name under this ID.
                name = "Asia/Hong_Kong";
            }
            else if (id.Equals("China Standard Time") && regionName.Equals("MO"))
            {
                name = "Asia/Macau";
            }
            else if (id.Equals("Dateline Standard Time") && regionName.Equals("001"))
            {
                // "Dateline Standard Time" has no country branch. Only "001" and "ZZ" match, both
                // giving Etc/GMT+12 (twelve hours behind UTC), and any real country code yields
                // null.
                name = "Etc/GMT+12";
            }
            else if (id.Equals("Dateline Standard Time") && regionName.Equals("ZZ"))
            {
                name = "Etc/GMT+12";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("001"))
            {
                // "E. Africa Standard Time" lists twelve region codes plus "ZZ"; the world default
                // equals the "KE" result. The ID starts with "E." and a space, and must match
                // exactly.
                name = "Africa/Nairobi";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("AQ"))
            {
                // Region "AQ" appears under many Windows IDs with a different Antarctic name each
                // time. The Windows ID alone picks which one.
                name = "Antarctica/Syowa";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("DJ"))
            {
                name = "Africa/Djibouti";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("ER"))
            {
                name = "Africa/Asmera";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("ET"))
            {
                name = "Africa/Addis_Ababa";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("KE"))
            {
                name = "Africa/Nairobi";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("KM"))
            {
                name = "Indian/Comoro";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("MG"))
            {
                name = "Indian/Antananarivo";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("SD"))
            {
                name = "Africa/Khartoum";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("SO"))
            {
                name = "Africa/Mogadishu";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("SS"))
            {
                name = "Africa/Juba";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("TZ"))
            {
                name = "Africa/Dar_es_Salaam";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("UG"))
            {
                name = "Africa/Kampala";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("YT"))
            {
                name = "Indian/Mayotte";
            }
            else if (id.Equals("E. Africa Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-3 means three hours ahead of UTC.
                name = "Etc/GMT-3";
            }
            else if (id.Equals("E. Australia Standard Time") && regionName.Equals("001"))
            {
                // For "E. Australia Standard Time" an Australian culture gets two names, starting
                // with the world default.
                name = "Australia/Brisbane";
            }
            else if (id.Equals("E. Australia Standard Time") && regionName.Equals("AU"))
            {
                name = "Australia/Brisbane Australia/Lindeman";
            }
            else if (id.Equals("E. Europe Standard Time") && regionName.Equals("001"))
            {
                // "E. Europe Standard Time" maps only the world and "CY", both to the same name.
                // Any other country with this local zone gets null.
                name = "Asia/Nicosia";
            }
            else if (id.Equals("E. Europe Standard Time") && regionName.Equals("CY"))
            {
                name = "Asia/Nicosia";
            }
            else if (id.Equals("E. South America Standard Time") && regionName.Equals("001"))
            {
                // "E. South America Standard Time" maps only the world and "BR", both to the same
                // single name.
                name = "America/Sao_Paulo";
            }
            else if (id.Equals("E. South America Standard Time") && regionName.Equals("BR"))
            {
                name = "America/Sao_Paulo";
            }
            else if (id.Equals("Eastern Standard Time") && regionName.Equals("001"))
            {
                // "Eastern Standard Time" covers "BS", "CA", "TC", "US" and "ZZ". "US Eastern
                // Standard Time" does not match here, because Equals compares whole strings; it
                // has its own group further down.
                name = "America/New_York";
            }
            else if (id.Equals("Eastern Standard Time") && regionName.Equals("BS"))
            {
                name = "America/Nassau";
            }
            else if (id.Equals("Eastern Standard Time") && regionName.Equals("CA"))
            {
                // A Canadian culture gets six names starting with America/Toronto, not with the
                // world default America/New_York.
                name = "America/Toronto America/Iqaluit America/Montreal America/Nipigon America/Pangnirtung America/Thunder_Bay";
            }
            else if (id.Equals("Eastern Standard Time") && regionName.Equals("TC"))
            {
                name = "America/Grand_Turk";
            }
            else if (id.Equals("Eastern Standard Time") && regionName.Equals("US"))
            {
                // A US culture gets seven names, with America/New_York first, matching the world
                // default.
                name = "America/New_York America/Detroit America/Indiana/Petersburg America/Indiana/Vincennes America/Indiana/Winamac America/Kentucky/Monticello America/Louisville";
            }
            else if (id.Equals("Eastern Standard Time") && regionName.Equals("ZZ"))
            {
                // The rule-style name used for "ZZ" in this group, in place of an Etc fixed
                // offset.
                name = "EST5EDT";
            }
            else if (id.Equals("Egypt Standard Time") && regionName.Equals("001"))
            {
                // For "Egypt Standard Time" the world default equals the "EG" result, and "PS"
                // gets a two-name list.
                name = "Africa/Cairo";
            }
            else if (id.Equals("Egypt Standard Time") && regionName.Equals("EG"))
            {
                name = "Africa/Cairo";
            }
            else if (id.Equals("Egypt Standard Time") && regionName.Equals("PS"))
            {
                name = "Asia/Gaza Asia/Hebron";
            }
            else if ((id.Equals("Ekaterinburg Standard Time") && regionName.Equals("001")) || (id.Equals("Russian Time Zone 4") && regionName.Equals("RU")))
            {
                // This condition also accepts the ID "Russian Time Zone 4", but only with region
                // "RU". The result equals that of the "RU" branch just below, so a Russian culture
                // gets the same name under either local ID.
                name = "Asia/Yekaterinburg";
            }
            else if (id.Equals("Ekaterinburg Standard Time") && regionName.Equals("RU"))
            {
                name = "Asia/Yekaterinburg";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("001"))
            {
                // "FLE Standard Time" covers seven country codes. Only "UA" returns several names,
                // and the world default equals the first of them.
                name = "Europe/Kiev";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("AX"))
            {
                name = "Europe/Mariehamn";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("BG"))
            {
                name = "Europe/Sofia";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("EE"))
            {
                name = "Europe/Tallinn";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("FI"))
            {
                name = "Europe/Helsinki";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("LT"))
            {
                name = "Europe/Vilnius";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("LV"))
            {
                name = "Europe/Riga";
            }
            else if (id.Equals("FLE Standard Time") && regionName.Equals("UA"))
            {
                // A Ukrainian culture gets four names, starting with Europe/Kiev, the same as the
                // "001" result.
                name = "Europe/Kiev Europe/Simferopol Europe/Uzhgorod Europe/Zaporozhye";
            }
            else if (id.Equals("Fiji Standard Time") && regionName.Equals("001"))
            {
                // "Fiji Standard Time" maps the world and "FJ" to the same name; other regions get
                // null.
                name = "Pacific/Fiji";
            }
            else if (id.Equals("Fiji Standard Time") && regionName.Equals("FJ"))
            {
                name = "Pacific/Fiji";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("001"))
            {
                // "GMT Standard Time" is a different exact string from "Greenwich Standard Time"
                // and from "UTC", so each has its own country list. Here the world default equals
                // the "GB" result.
                name = "Europe/London";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("ES"))
            {
                // A Spanish culture gets Atlantic/Canary under this ID but "Europe/Madrid
                // Africa/Ceuta" under "Romance Standard Time". The same region maps differently
                // depending on the local zone.
                name = "Atlantic/Canary";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("FO"))
            {
                name = "Atlantic/Faeroe";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("GB"))
            {
                name = "Europe/London";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("GG"))
            {
                name = "Europe/Guernsey";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("IE"))
            {
                name = "Europe/Dublin";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("IM"))
            {
                name = "Europe/Isle_of_Man";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("JE"))
            {
                name = "Europe/Jersey";
            }
            else if (id.Equals("GMT Standard Time") && regionName.Equals("PT"))
            {
                // A Portuguese culture gets two names, while the world default for this ID is
                // Europe/London.
                name = "Europe/Lisbon Atlantic/Madeira";
            }
            else if (id.Equals("GTB Standard Time") && regionName.Equals("001"))
            {
                // "GTB Standard Time" covers "GR", "MD" and "RO", and the world default equals the
                // "RO" result.
                name = "Europe/Bucharest";
            }
            else if (id.Equals("GTB Standard Time") && regionName.Equals("GR"))
            {
                name = "Europe/Athens";
            }
            else if (id.Equals("GTB Standard Time") && regionName.Equals("MD"))
            {
                name = "Europe/Chisinau";
            }
            else if (id.Equals("GTB Standard Time") && regionName.Equals("RO"))
            {
                name = "Europe/Bucharest";
            }
            else if (id.Equals("Georgian Standard Time") && regionName.Equals("001"))
            {
                // "Georgian Standard Time" maps the world and "GE" to the same single name.
                name = "Asia/Tbilisi";
            }
            else if (id.Equals("Georgian Standard Time") && regionName.Equals("GE"))
            {
                name = "Asia/Tbilisi";
            }
            else if (id.Equals("Greenland Standard Time") && regionName.Equals("001"))
            {
                // "Greenland Standard Time" maps the world and "GL" to the same name. This is one
                // of the four Greenland results chosen by Windows ID.
                name = "America/Godthab";
            }
            else if (id.Equals("Greenland Standard Time") && regionName.Equals("GL"))
            {
                name = "America/Godthab";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("001"))
            {
                // "Greenwich Standard Time" lists sixteen country codes and no "ZZ" entry, so an
                // unknown-region culture falls through to null. The world default equals the "IS"
                // result.
                name = "Atlantic/Reykjavik";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("BF"))
            {
                // Every country branch in this group returns exactly one name.
                name = "Africa/Ouagadougou";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("CI"))
            {
                name = "Africa/Abidjan";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("EH"))
            {
                name = "Africa/El_Aaiun";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("GH"))
            {
                name = "Africa/Accra";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("GM"))
            {
                name = "Africa/Banjul";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("GN"))
            {
                name = "Africa/Conakry";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("GW"))
            {
                name = "Africa/Bissau";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("IS"))
            {
                name = "Atlantic/Reykjavik";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("LR"))
            {
                name = "Africa/Monrovia";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("ML"))
            {
                name = "Africa/Bamako";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("MR"))
            {
                name = "Africa/Nouakchott";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("SH"))
            {
                name = "Atlantic/St_Helena";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("SL"))
            {
                name = "Africa/Freetown";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("SN"))
            {
                name = "Africa/Dakar";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("ST"))
            {
                name = "Africa/Sao_Tome";
            }
            else if (id.Equals("Greenwich Standard Time") && regionName.Equals("TG"))
            {
                name = "Africa/Lome";
            }
            else if (id.Equals("Hawaiian Standard Time") && regionName.Equals("001"))
            {
                // "Hawaiian Standard Time" covers "CK", "PF", "TK", "UM", "US" and "ZZ". The world
                // default equals the "US" result.
                name = "Pacific/Honolulu";
            }
            else if (id.Equals("Hawaiian Standard Time") && regionName.Equals("CK"))
            {
                name = "Pacific/Rarotonga";
            }
            else if (id.Equals("Hawaiian Standard Time") && regionName.Equals("PF"))
            {
                name = "Pacific/Tahiti";
            }
            else if (id.Equals("Hawaiian Standard Time") && regionName.Equals("TK"))
            {
                name = "Pacific/Fakaofo";
            }
            else if (id.Equals("Hawaiian Standard Time") && regionName.Equals("UM"))
            {
                // Region "UM" appears under three Windows IDs (Hawaiian, UTC+12, UTC-11), each
                // with a different single name.
                name = "Pacific/Johnston";
            }
            else if (id.Equals("Hawaiian Standard Time") && regionName.Equals("US"))
            {
                name = "Pacific/Honolulu";
            }
            else if (id.Equals("Hawaiian Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT+10 means ten hours behind UTC.
                name = "Etc/GMT+10";
            }
            else if (id.Equals("India Standard Time") && regionName.Equals("001"))
            {
                // "India Standard Time" maps the world and "IN" to one name; other regions get
                // null.
                name = "Asia/Calcutta";
            }
            else if (id.Equals("India Standard Time") && regionName.Equals("IN"))
            {
                name = "Asia/Calcutta";
            }
            else if (id.Equals("Iran Standard Time") && regionName.Equals("001"))
            {
                // "Iran Standard Time" maps the world and "IR" to the same name.
                name = "Asia/Tehran";
            }
            else if (id.Equals("Iran Standard Time") && regionName.Equals("IR"))
            {
                name = "Asia/Tehran";
            }
            else if (id.Equals("Israel Standard Time") && regionName.Equals("001"))
            {
                // "Israel Standard Time" maps the world and "IL" to the same name.
                name = "Asia/Jerusalem";
            }
            else if (id.Equals("Israel Standard Time") && regionName.Equals("IL"))
            {
                name = "Asia/Jerusalem";
            }
            else if (id.Equals("Jordan Standard Time") && regionName.Equals("001"))
            {
                // "Jordan Standard Time" maps the world and "JO" to the same name.
                name = "Asia/Amman";
            }
            else if (id.Equals("Jordan Standard Time") && regionName.Equals("JO"))
            {
                name = "Asia/Amman";
            }
            else if ((id.Equals("Kaliningrad Standard Time") && regionName.Equals("001")) || (id.Equals("Russian Time Zone 1") && regionName.Equals("RU")))
            {
                // This condition also accepts "Russian Time Zone 1" with region "RU". Either way
                // the result equals that of the "RU" branch below.
                name = "Europe/Kaliningrad";
            }
            else if (id.Equals("Kaliningrad Standard Time") && regionName.Equals("BY"))
            {
                // "BY" is the one non-Russian country under this ID and gets its own name instead
                // of the world default.
                name = "Europe/Minsk";
            }
            else if (id.Equals("Kaliningrad Standard Time") && regionName.Equals("RU"))
            {
                name = "Europe/Kaliningrad";
            }
            else if (id.Equals("Korea Standard Time") && regionName.Equals("001"))
            {
                // "Korea Standard Time" distinguishes "KP" and "KR"; the world default equals the
                // "KR" result.
                name = "Asia/Seoul";
            }
            else if (id.Equals("Korea Standard Time") && regionName.Equals("KP"))
            {
                name = "Asia/Pyongyang";
            }
            else if (id.Equals("Korea Standard Time") && regionName.Equals("KR"))
            {
                name = "Asia/Seoul";
            }
            else if (id.Equals("Magadan Standard Time") && regionName.Equals("001"))
            {
                // For "Magadan Standard Time" the world default is one name, and a Russian culture
                // gets three.
                name = "Asia/Magadan";
            }
            else if (id.Equals("Magadan Standard Time") && regionName.Equals("RU"))
            {
                // The first of the three names equals the "001" result.
                name = "Asia/Magadan Asia/Anadyr Asia/Kamchatka";
            }
            else if (id.Equals("Mauritius Standard Time") && regionName.Equals("001"))
            {
                // "Mauritius Standard Time" covers "MU", "RE" and "SC", and the world default
                // equals the "MU" result.
                name = "Indian/Mauritius";
            }
            else if (id.Equals("Mauritius Standard Time") && regionName.Equals("MU"))
            {
                name = "Indian/Mauritius";
            }
            else if (id.Equals("Mauritius Standard Time") && regionName.Equals("RE"))
            {
                name = "Indian/Reunion";
            }
            else if (id.Equals("Mauritius Standard Time") && regionName.Equals("SC"))
            {
                name = "Indian/Mahe";
            }
            else if (id.Equals("Middle East Standard Time") && regionName.Equals("001"))
            {
                // "Middle East Standard Time" maps the world and "LB" to the same name.
                name = "Asia/Beirut";
            }
            else if (id.Equals("Middle East Standard Time") && regionName.Equals("LB"))
            {
                name = "Asia/Beirut";
            }
            else if (id.Equals("Montevideo Standard Time") && regionName.Equals("001"))
            {
                // "Montevideo Standard Time" maps the world and "UY" to the same name.
                name = "America/Montevideo";
            }
            else if (id.Equals("Montevideo Standard Time") && regionName.Equals("UY"))
            {
                name = "America/Montevideo";
            }
            else if (id.Equals("Morocco Standard Time") && regionName.Equals("001"))
            {
                // "Morocco Standard Time" maps the world and "MA" to the same name.
                name = "Africa/Casablanca";
            }
            else if (id.Equals("Morocco Standard Time") && regionName.Equals("MA"))
            {
                name = "Africa/Casablanca";
            }
            else if (id.Equals("Mountain Standard Time") && regionName.Equals("001"))
            {
                // "Mountain Standard Time" covers "CA", "MX", "US" and "ZZ". "Mountain Standard
                // Time (Mexico)" and "US Mountain Standard Time" are separate exact strings with
                // their own groups.
                name = "America/Denver";
            }
            else if (id.Equals("Mountain Standard Time") && regionName.Equals("CA"))
            {
                // A Canadian culture gets four names starting with America/Edmonton, not with the
                // world default America/Denver.
                name = "America/Edmonton America/Cambridge_Bay America/Inuvik America/Yellowknife";
            }
            else if (id.Equals("Mountain Standard Time") && regionName.Equals("MX"))
            {
                name = "America/Ojinaga";
            }
            else if (id.Equals("Mountain Standard Time") && regionName.Equals("US"))
            {
                // A US culture gets three names, with the world default first.
                name = "America/Denver America/Boise America/Shiprock";
            }
            else if (id.Equals("Mountain Standard Time") && regionName.Equals("ZZ"))
            {
                // The rule-style name this group uses for "ZZ".
                name = "MST7MDT";
            }
            else if (id.Equals("Mountain Standard Time (Mexico)") && regionName.Equals("001"))
            {
                // The " (Mexico)" suffix is part of the ID. Here the world default is a single
                // name, and a Mexican culture gets two starting with it.
                name = "America/Chihuahua";
            }
            else if (id.Equals("Mountain Standard Time (Mexico)") && regionName.Equals("MX"))
            {
                name = "America/Chihuahua America/Mazatlan";
            }
            else if (id.Equals("Myanmar Standard Time") && regionName.Equals("001"))
            {
                // "Myanmar Standard Time" covers "CC" and "MM", and the world default equals the
                // "MM" result.
                name = "Asia/Rangoon";
            }
            else if (id.Equals("Myanmar Standard Time") && regionName.Equals("CC"))
            {
                name = "Indian/Cocos";
            }
            else if (id.Equals("Myanmar Standard Time") && regionName.Equals("MM"))
            {
                name = "Asia/Rangoon";
            }
            else if ((id.Equals("N. Central Asia Standard Time") && regionName.Equals("001")) || (id.Equals("Russian Time Zone 5") && regionName.Equals("RU")))
            {
                // This condition also accepts "Russian Time Zone 5" with region "RU", giving the
                // same name as the "RU" branch below.
                name = "Asia/Novosibirsk";
            }
            else if (id.Equals("N. Central Asia Standard Time") && regionName.Equals("RU"))
            {
                name = "Asia/Novosibirsk";
            }
            else if (id.Equals("Namibia Standard Time") && regionName.Equals("001"))
            {
                // "Namibia Standard Time" maps the world and "NA" to the same name.
                name = "Africa/Windhoek";
            }
            else if (id.Equals("Namibia Standard Time") && regionName.Equals("NA"))
            {
                name = "Africa/Windhoek";
            }
            else if (id.Equals("Nepal Standard Time") && regionName.Equals("001"))
            {
                // "Nepal Standard Time" maps the world and "NP" to the same name.
                name = "Asia/Katmandu";
            }
            else if (id.Equals("Nepal Standard Time") && regionName.Equals("NP"))
            {
                name = "Asia/Katmandu";
            }
            else if (id.Equals("New Zealand Standard Time") && regionName.Equals("001"))
            {
                // "New Zealand Standard Time" covers "AQ" and "NZ", and the world default equals
                // the "NZ" result.
                name = "Pacific/Auckland";
            }
            else if (id.Equals("New Zealand Standard Time") && regionName.Equals("AQ"))
            {
                // An "AQ" culture gets two names under this ID.
                name = "Antarctica/South_Pole Antarctica/McMurdo";
            }
            else if (id.Equals("New Zealand Standard Time") && regionName.Equals("NZ"))
            {
                name = "Pacific/Auckland";
            }
            else if (id.Equals("Newfoundland Standard Time") && regionName.Equals("001"))
            {
                // "Newfoundland Standard Time" maps the world and "CA" to the same name.
                name = "America/St_Johns";
            }
            else if (id.Equals("Newfoundland Standard Time") && regionName.Equals("CA"))
            {
                name = "America/St_Johns";
            }
            else if (id.Equals("North Asia East Standard Time") && regionName.Equals("001"))
            {
                // "North Asia East Standard Time" must match exactly, so it never matches "North
                // Asia Standard Time" (and the reverse).
                name = "Asia/Irkutsk";
            }
            else if ((id.Equals("North Asia East Standard Time") && regionName.Equals("RU")) || (id.Equals("Russian Time Zone 7") && regionName.Equals("RU")))
            {
                // Here "Russian Time Zone 7" is attached to the "RU" branch, not to the world
                // branch as with the other Russian Time Zone IDs. The result is the same either
                // way, since both branches return the same name.
                name = "Asia/Irkutsk";
            }
            else if ((id.Equals("North Asia Standard Time") && regionName.Equals("001")) || (id.Equals("Russian Time Zone 6") && regionName.Equals("RU")))
            {
                // This condition also accepts "Russian Time Zone 6" with "RU", giving the same
                // name as the "RU" branch below.
                name = "Asia/Krasnoyarsk";
            }
            else if (id.Equals("North Asia Standard Time") && regionName.Equals("RU"))
            {
                name = "Asia/Krasnoyarsk";
            }
            else if (id.Equals("Pacific SA Standard Time") && regionName.Equals("001"))
            {
                // "Pacific SA Standard Time" differs from "Pacific Standard Time" as an exact
                // string. It covers "AQ" and "CL", and the world default equals the "CL" result.
                name = "America/Santiago";
            }
            else if (id.Equals("Pacific SA Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/Palmer";
            }
            else if (id.Equals("Pacific SA Standard Time") && regionName.Equals("CL"))
            {
                name = "America/Santiago";
            }
            else if (id.Equals("Pacific Standard Time") && regionName.Equals("001"))
            {
                // "Pacific Standard Time" covers "CA", "MX", "US" and "ZZ". The world default
                // equals the "US" result, which is a single name here.
                name = "America/Los_Angeles";
            }
            else if (id.Equals("Pacific Standard Time") && regionName.Equals("CA"))
            {
                // A Canadian culture gets three names starting with America/Vancouver.
                name = "America/Vancouver America/Dawson America/Whitehorse";
            }
            else if (id.Equals("Pacific Standard Time") && regionName.Equals("MX"))
            {
                name = "America/Tijuana";
            }
            else if (id.Equals("Pacific Standard Time") && regionName.Equals("US"))
            {
                name = "America/Los_Angeles";
            }
            else if (id.Equals("Pacific Standard Time") && regionName.Equals("ZZ"))
            {
                // The rule-style name this group uses for "ZZ".
                name = "PST8PDT";
            }
            else if (id.Equals("Pacific Standard Time (Mexico)") && regionName.Equals("001"))
            {
                // "Pacific Standard Time (Mexico)" maps the world and "MX" to the same single
                // name.
                name = "America/Santa_Isabel";
            }
            else if (id.Equals("Pacific Standard Time (Mexico)") && regionName.Equals("MX"))
            {
                name = "America/Santa_Isabel";
            }
            else if (id.Equals("Pakistan Standard Time") && regionName.Equals("001"))
            {
                // "Pakistan Standard Time" maps the world and "PK" to the same name.
                name = "Asia/Karachi";
            }
            else if (id.Equals("Pakistan Standard Time") && regionName.Equals("PK"))
            {
                name = "Asia/Karachi";
            }
            else if (id.Equals("Paraguay Standard Time") && regionName.Equals("001"))
            {
                // "Paraguay Standard Time" maps the world and "PY" to the same name.
                name = "America/Asuncion";
            }
            else if (id.Equals("Paraguay Standard Time") && regionName.Equals("PY"))
            {
                name = "America/Asuncion";
            }
            else if (id.Equals("Romance Standard Time") && regionName.Equals("001"))
            {
                // "Romance Standard Time" covers "BE", "DK", "ES" and "FR", and the world default
                // equals the "FR" result. A thread culture of fr-FR on a machine in this zone
                // returns Europe/Paris.
                name = "Europe/Paris";
            }
            else if (id.Equals("Romance Standard Time") && regionName.Equals("BE"))
            {
                name = "Europe/Brussels";
            }
            else if (id.Equals("Romance Standard Time") && regionName.Equals("DK"))
            {
                name = "Europe/Copenhagen";
            }
            else if (id.Equals("Romance Standard Time") && regionName.Equals("ES"))
            {
                // A Spanish culture gets two names here, unlike the single Atlantic/Canary name it
                // gets under "GMT Standard Time".
                name = "Europe/Madrid Africa/Ceuta";
            }
            else if (id.Equals("Romance Standard Time") && regionName.Equals("FR"))
            {
                name = "Europe/Paris";
            }
            else if ((id.Equals("Russian Standard Time") && regionName.Equals("001")) || (id.Equals("Russian Time Zone 2") && regionName.Equals("RU")))
            {
                // This condition also accepts "Russian Time Zone 2" with "RU", giving the same
                // name as the "RU" branch below.
                name = "Europe/Moscow";
            }
            else if (id.Equals("Russian Standard Time") && regionName.Equals("RU"))
            {
                name = "Europe/Moscow";
            }
            else if (id.Equals("SA Eastern Standard Time") && regionName.Equals("001"))
            {
                // "SA Eastern Standard Time" covers "AQ", "BR", "GF", "SR" and "ZZ". The world
                // default equals the "GF" result.
                name = "America/Cayenne";
            }
            else if (id.Equals("SA Eastern Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/Rothera";
            }
            else if (id.Equals("SA Eastern Standard Time") && regionName.Equals("BR"))
            {
                // A Brazilian culture gets six names starting with America/Fortaleza, not with the
                // world default America/Cayenne.
                name = "America/Fortaleza America/Araguaina America/Belem America/Maceio America/Recife America/Santarem";
            }
            else if (id.Equals("SA Eastern Standard Time") && regionName.Equals("GF"))
            {
                name = "America/Cayenne";
            }
            else if (id.Equals("SA Eastern Standard Time") && regionName.Equals("SR"))
            {
                name = "America/Paramaribo";
            }
            else if (id.Equals("SA Eastern Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT+3 means three hours behind UTC.
                name = "Etc/GMT+3";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("001"))
            {
                // "SA Pacific Standard Time" covers eight country codes plus "ZZ", and the world
                // default equals the "CO" result.
                name = "America/Bogota";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("CA"))
            {
                // Region "CA" appears under many Windows IDs in this chain, each giving a
                // different Canadian name or list, so the local zone ID selects among them.
                name = "America/Coral_Harbour";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("CO"))
            {
                name = "America/Bogota";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("EC"))
            {
                name = "America/Guayaquil";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("HT"))
            {
                name = "America/Port-au-Prince";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("JM"))
            {
                name = "America/Jamaica";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("KY"))
            {
                name = "America/Cayman";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("PA"))
            {
                name = "America/Panama";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("PE"))
            {
                name = "America/Lima";
            }
            else if (id.Equals("SA Pacific Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT+5 means five hours behind UTC.
                name = "Etc/GMT+5";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("001"))
            {
                // "SA Western Standard Time" is the longest group in the chain: twenty-four
                // country codes plus "001" and "ZZ". The world default equals the "BO" result.
                name = "America/La_Paz";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("AG"))
            {
                name = "America/Antigua";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("AI"))
            {
                name = "America/Anguilla";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("AW"))
            {
                name = "America/Aruba";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("BB"))
            {
                name = "America/Barbados";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("BL"))
            {
                name = "America/St_Barthelemy";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("BO"))
            {
                name = "America/La_Paz";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("BR"))
            {
                // A Brazilian culture gets five names here, a set distinct from the names "BR"
                // receives under the other Brazilian IDs.
                name = "America/Manaus America/Boa_Vista America/Eirunepe America/Porto_Velho America/Rio_Branco";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("CA"))
            {
                name = "America/Blanc-Sablon";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("CW"))
            {
                name = "America/Curacao";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("DM"))
            {
                name = "America/Dominica";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("DO"))
            {
                name = "America/Santo_Domingo";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("GD"))
            {
                name = "America/Grenada";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("GP"))
            {
                name = "America/Guadeloupe";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("GY"))
            {
                name = "America/Guyana";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("KN"))
            {
                name = "America/St_Kitts";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("LC"))
            {
                name = "America/St_Lucia";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("MF"))
            {
                name = "America/Marigot";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("MQ"))
            {
                name = "America/Martinique";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("MS"))
            {
                name = "America/Montserrat";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("PR"))
            {
                name = "America/Puerto_Rico";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("TT"))
            {
                name = "America/Port_of_Spain";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("VC"))
            {
                name = "America/St_Vincent";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("VG"))
            {
                name = "America/Tortola";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("VI"))
            {
                name = "America/St_Thomas";
            }
            else if (id.Equals("SA Western Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT+4 means four hours behind UTC.
                name = "Etc/GMT+4";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("001"))
            {
                // "SE Asia Standard Time" covers eight country codes plus "ZZ", and the world
                // default equals the "TH" result.
                name = "Asia/Bangkok";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/Davis";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("CX"))
            {
                name = "Indian/Christmas";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("ID"))
            {
                // Region "ID" appears under three Windows IDs (SE Asia, Singapore, Tokyo) with a
                // different single name for each.
                name = "Asia/Jakarta";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("KH"))
            {
                name = "Asia/Phnom_Penh";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("LA"))
            {
                name = "Asia/Vientiane";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("MN"))
            {
                // Region "MN" also appears under "Ulaanbaatar Standard Time", where it returns two
                // different names.
                name = "Asia/Hovd";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("TH"))
            {
                name = "Asia/Bangkok";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("VN"))
            {
                name = "Asia/Saigon";
            }
            else if (id.Equals("SE Asia Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-7 means seven hours ahead of UTC.
                name = "Etc/GMT-7";
            }
            else if (id.Equals("Samoa Standard Time") && regionName.Equals("001"))
            {
                // "Samoa Standard Time" maps the world and "WS" to the same name.
                name = "Pacific/Apia";
            }
            else if (id.Equals("Samoa Standard Time") && regionName.Equals("WS"))
            {
                name = "Pacific/Apia";
            }
            else if (id.Equals("Singapore Standard Time") && regionName.Equals("001"))
            {
                // "Singapore Standard Time" covers "BN", "ID", "MY", "PH", "SG" and "ZZ", and the
                // world default equals the "SG" result.
                name = "Asia/Singapore";
            }
            else if (id.Equals("Singapore Standard Time") && regionName.Equals("BN"))
            {
                name = "Asia/Brunei";
            }
            else if (id.Equals("Singapore Standard Time") && regionName.Equals("ID"))
            {
                name = "Asia/Makassar";
            }
            else if (id.Equals("Singapore Standard Time") && regionName.Equals("MY"))
            {
                // A Malaysian culture gets two names.
                name = "Asia/Kuala_Lumpur Asia/Kuching";
            }
            else if (id.Equals("Singapore Standard Time") && regionName.Equals("PH"))
            {
                name = "Asia/Manila";
            }
            else if (id.Equals("Singapore Standard Time") && regionName.Equals("SG"))
            {
                name = "Asia/Singapore";
            }
            else if (id.Equals("Singapore Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-8 means eight hours ahead of UTC.
                name = "Etc/GMT-8";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("001"))
            {
                // "South Africa Standard Time" lists twelve country codes plus "ZZ", and the world
                // default equals the "ZA" result.
                name = "Africa/Johannesburg";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("BI"))
            {
                name = "Africa/Bujumbura";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("BW"))
            {
                name = "Africa/Gaborone";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("CD"))
            {
                // Region "CD" also appears under "W. Central Africa Standard Time" with a
                // different name, so the local zone ID decides which Congolese name is returned.
                name = "Africa/Lubumbashi";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("LS"))
            {
                name = "Africa/Maseru";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("LY"))
            {
                name = "Africa/Tripoli";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("MW"))
            {
                name = "Africa/Blantyre";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("MZ"))
            {
                name = "Africa/Maputo";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("RW"))
            {
                name = "Africa/Kigali";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("SZ"))
            {
                name = "Africa/Mbabane";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("ZA"))
            {
                name = "Africa/Johannesburg";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("ZM"))
            {
                name = "Africa/Lusaka";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("ZW"))
            {
                name = "Africa/Harare";
            }
            else if (id.Equals("South Africa Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-2 means two hours ahead of UTC.
                name = "Etc/GMT-2";
            }
            else if (id.Equals("Sri Lanka Standard Time") && regionName.Equals("001"))
            {
                // "Sri Lanka Standard Time" maps the world and "LK" to the same name.
                name = "Asia/Colombo";
            }
            else if (id.Equals("Sri Lanka Standard Time") && regionName.Equals("LK"))
            {
                name = "Asia/Colombo";
            }
            else if (id.Equals("Syria Standard Time") && regionName.Equals("001"))
            {
                // "Syria Standard Time" maps the world and "SY" to the same name.
                name = "Asia/Damascus";
            }
            else if (id.Equals("Syria Standard Time") && regionName.Equals("SY"))
            {
                name = "Asia/Damascus";
            }
            else if (id.Equals("Taipei Standard Time") && regionName.Equals("001"))
            {
                // "Taipei Standard Time" maps the world and "TW" to the same name.
                name = "Asia/Taipei";
            }
            else if (id.Equals("Taipei Standard Time") && regionName.Equals("TW"))
            {
                name = "Asia/Taipei";
            }
            else if (id.Equals("Tasmania Standard Time") && regionName.Equals("001"))
            {
                // For "Tasmania Standard Time" an Australian culture gets two names starting with
                // the world default.
                name = "Australia/Hobart";
            }
            else if (id.Equals("Tasmania Standard Time") && regionName.Equals("AU"))
            {
                name = "Australia/Hobart Australia/Currie";
            }
            else if (id.Equals("Tokyo Standard Time") && regionName.Equals("001"))
            {
                // "Tokyo Standard Time" covers "ID", "JP", "PW", "TL" and "ZZ", and the world
                // default equals the "JP" result.
                name = "Asia/Tokyo";
            }
            else if (id.Equals("Tokyo Standard Time") && regionName.Equals("ID"))
            {
                name = "Asia/Jayapura";
            }
            else if (id.Equals("Tokyo Standard Time") && regionName.Equals("JP"))
            {
                name = "Asia/Tokyo";
            }
            else if (id.Equals("Tokyo Standard Time") && regionName.Equals("PW"))
            {
                name = "Pacific/Palau";
            }
            else if (id.Equals("Tokyo Standard Time") && regionName.Equals("TL"))
            {
                name = "Asia/Dili";
            }
            else if (id.Equals("Tokyo Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-9 means nine hours ahead of UTC.
                name = "Etc/GMT-9";
            }
            else if (id.Equals("Tonga Standard Time") && regionName.Equals("001"))
            {
                // "Tonga Standard Time" covers "KI", "TO" and "ZZ". Region "KI" also appears under
                // "UTC+12" with a different name.
                name = "Pacific/Tongatapu";
            }
            else if (id.Equals("Tonga Standard Time") && regionName.Equals("KI"))
            {
                name = "Pacific/Enderbury";
            }
            else if (id.Equals("Tonga Standard Time") && regionName.Equals("TO"))
            {
                name = "Pacific/Tongatapu";
            }
            else if (id.Equals("Tonga Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-13 means thirteen hours ahead of UTC.
                name = "Etc/GMT-13";
            }
            else if (id.Equals("Turkey Standard Time") && regionName.Equals("001"))
            {
                // "Turkey Standard Time" maps the world and "TR" to the same name.
                name = "Europe/Istanbul";
            }
            else if (id.Equals("Turkey Standard Time") && regionName.Equals("TR"))
            {
                name = "Europe/Istanbul";
            }
            else if (id.Equals("US Eastern Standard Time") && regionName.Equals("001"))
            {
                // "US Eastern Standard Time" is matched only as this whole string, never by the
                // "Eastern Standard Time" group above.
                name = "America/Indianapolis";
            }
            else if (id.Equals("US Eastern Standard Time") && regionName.Equals("US"))
            {
                // A US culture gets three names starting with the world default.
                name = "America/Indianapolis America/Indiana/Marengo America/Indiana/Vevay";
            }
            else if (id.Equals("US Mountain Standard Time") && regionName.Equals("001"))
            {
                // "US Mountain Standard Time" covers "CA", "MX", "US" and "ZZ", and the world
                // default equals the "US" result.
                name = "America/Phoenix";
            }
            else if (id.Equals("US Mountain Standard Time") && regionName.Equals("CA"))
            {
                name = "America/Dawson_Creek";
            }
            else if (id.Equals("US Mountain Standard Time") && regionName.Equals("MX"))
            {
                name = "America/Hermosillo";
            }
            else if (id.Equals("US Mountain Standard Time") && regionName.Equals("US"))
            {
                name = "America/Phoenix";
            }
            else if (id.Equals("US Mountain Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT+7 means seven hours behind UTC.
                name = "Etc/GMT+7";
            }
            else if (id.Equals("UTC") && regionName.Equals("001"))
            {
                // For the ID "UTC", both "001" and "ZZ" give Etc/GMT, the zero-offset name without
                // a sign. "GL" gets a Greenland name.
                name = "Etc/GMT";
            }
            else if (id.Equals("UTC") && regionName.Equals("GL"))
            {
                name = "America/Danmarkshavn";
            }
            else if (id.Equals("UTC") && regionName.Equals("ZZ"))
            {
                name = "Etc/GMT";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("001"))
            {
                // The Windows ID "UTC+12" maps to Etc/GMT-12. Both mean twelve hours ahead of UTC,
                // because tz Etc names use the opposite sign.
                name = "Etc/GMT-12";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("KI"))
            {
                name = "Pacific/Tarawa";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("MH"))
            {
                // A "MH" culture gets two names under this ID.
                name = "Pacific/Majuro Pacific/Kwajalein";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("NR"))
            {
                name = "Pacific/Nauru";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("TV"))
            {
                name = "Pacific/Funafuti";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("UM"))
            {
                name = "Pacific/Wake";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("WF"))
            {
                name = "Pacific/Wallis";
            }
            else if (id.Equals("UTC+12") && regionName.Equals("ZZ"))
            {
                // Same value as the "001" branch of this group.
                name = "Etc/GMT-12";
            }
            else if (id.Equals("UTC-02") && regionName.Equals("001"))
            {
                // The Windows ID "UTC-02" maps to Etc/GMT+2. Both mean two hours behind UTC.
                name = "Etc/GMT+2";
            }
            else if (id.Equals("UTC-02") && regionName.Equals("BR"))
            {
                // A Brazilian culture under this ID gets a single name, different from the "BR"
                // results of the other Brazilian IDs.
                name = "America/Noronha";
            }
            else if (id.Equals("UTC-02") && regionName.Equals("GS"))
            {
                name = "Atlantic/South_Georgia";
            }
            else if (id.Equals("UTC-02") && regionName.Equals("ZZ"))
            {
                name = "Etc/GMT+2";
            }
            else if (id.Equals("UTC-11") && regionName.Equals("001"))
            {
                // The Windows ID "UTC-11" maps to Etc/GMT+11. Both mean eleven hours behind UTC.
                name = "Etc/GMT+11";
            }
            else if (id.Equals("UTC-11") && regionName.Equals("AS"))
            {
                name = "Pacific/Pago_Pago";
            }
            else if (id.Equals("UTC-11") && regionName.Equals("NU"))
            {
                name = "Pacific/Niue";
            }
            else if (id.Equals("UTC-11") && regionName.Equals("UM"))
            {
                // One of the three different names "UM" receives, depending on the Windows ID.
                name = "Pacific/Midway";
            }
            else if (id.Equals("UTC-11") && regionName.Equals("ZZ"))
            {
                name = "Etc/GMT+11";
            }
            else if (id.Equals("Ulaanbaatar Standard Time") && regionName.Equals("001"))
            {
                // "Ulaanbaatar Standard Time" maps the world to one name and "MN" to two, starting
                // with that name.
                name = "Asia/Ulaanbaatar";
            }
            else if (id.Equals("Ulaanbaatar Standard Time") && regionName.Equals("MN"))
            {
                name = "Asia/Ulaanbaatar Asia/Choibalsan";
            }
            else if (id.Equals("Venezuela Standard Time") && regionName.Equals("001"))
            {
                // "Venezuela Standard Time" maps the world and "VE" to the same name.
                name = "America/Caracas";
            }
            else if (id.Equals("Venezuela Standard Time") && regionName.Equals("VE"))
            {
                name = "America/Caracas";
            }
            else if (id.Equals("Vladivostok Standard Time") && regionName.Equals("001"))
            {
                // For "Vladivostok Standard Time" a Russian culture gets two names starting with
                // the world default.
                name = "Asia/Vladivostok";
            }
            else if (id.Equals("Vladivostok Standard Time") && regionName.Equals("RU"))
            {
                name = "Asia/Vladivostok Asia/Sakhalin";
            }
            else if (id.Equals("W. Australia Standard Time") && regionName.Equals("001"))
            {
                // "W. Australia Standard Time" covers "AQ" and "AU", and the world default equals
                // the "AU" result.
                name = "Australia/Perth";
            }
            else if (id.Equals("W. Australia Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/Casey";
            }
            else if (id.Equals("W. Australia Standard Time") && regionName.Equals("AU"))
            {
                name = "Australia/Perth";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("001"))
            {
                // "W. Central Africa Standard Time" lists thirteen country codes plus "ZZ", and
                // the world default equals the "NG" result.
                name = "Africa/Lagos";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("AO"))
            {
                name = "Africa/Luanda";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("BJ"))
            {
                name = "Africa/Porto-Novo";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("CD"))
            {
                name = "Africa/Kinshasa";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("CF"))
            {
                name = "Africa/Bangui";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("CG"))
            {
                name = "Africa/Brazzaville";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("CM"))
            {
                name = "Africa/Douala";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("DZ"))
            {
                name = "Africa/Algiers";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("GA"))
            {
                name = "Africa/Libreville";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("GQ"))
            {
                name = "Africa/Malabo";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("NE"))
            {
                name = "Africa/Niamey";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("NG"))
            {
                name = "Africa/Lagos";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("TD"))
            {
                name = "Africa/Ndjamena";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("TN"))
            {
                name = "Africa/Tunis";
            }
            else if (id.Equals("W. Central Africa Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-1 means one hour ahead of UTC.
                name = "Etc/GMT-1";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("001"))
            {
                // "W. Europe Standard Time" lists sixteen country codes and has no "ZZ" entry. The
                // world default equals the "DE" result, and every branch returns a single name.
                name = "Europe/Berlin";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("AD"))
            {
                name = "Europe/Andorra";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("AT"))
            {
                name = "Europe/Vienna";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("CH"))
            {
                name = "Europe/Zurich";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("DE"))
            {
                name = "Europe/Berlin";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("GI"))
            {
                name = "Europe/Gibraltar";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("IT"))
            {
                name = "Europe/Rome";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("LI"))
            {
                name = "Europe/Vaduz";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("LU"))
            {
                name = "Europe/Luxembourg";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("MC"))
            {
                name = "Europe/Monaco";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("MT"))
            {
                name = "Europe/Malta";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("NL"))
            {
                name = "Europe/Amsterdam";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("NO"))
            {
                name = "Europe/Oslo";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("SE"))
            {
                name = "Europe/Stockholm";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("SJ"))
            {
                // A "SJ" culture gets an Arctic-area name, the only one of its kind in this group.
                name = "Arctic/Longyearbyen";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("SM"))
            {
                name = "Europe/San_Marino";
            }
            else if (id.Equals("W. Europe Standard Time") && regionName.Equals("VA"))
            {
                name = "Europe/Vatican";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("001"))
            {
                // "West Asia Standard Time" covers "AQ", "KZ", "MV", "TF", "TJ", "TM", "UZ" and
                // "ZZ". Only "KZ" and "UZ" return lists.
                name = "Asia/Tashkent";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/Mawson";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("KZ"))
            {
                // A Kazakh culture gets three names here, a different set from the two "KZ" gets
                // under "Central Asia Standard Time".
                name = "Asia/Oral Asia/Aqtau Asia/Aqtobe";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("MV"))
            {
                name = "Indian/Maldives";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("TF"))
            {
                name = "Indian/Kerguelen";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("TJ"))
            {
                name = "Asia/Dushanbe";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("TM"))
            {
                name = "Asia/Ashgabat";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("UZ"))
            {
                // An Uzbek culture gets two names starting with the world default.
                name = "Asia/Tashkent Asia/Samarkand";
            }
            else if (id.Equals("West Asia Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-5 means five hours ahead of UTC.
                name = "Etc/GMT-5";
            }
            else if (id.Equals("West Pacific Standard Time") && regionName.Equals("001"))
            {
                // "West Pacific Standard Time" covers "AQ", "FM", "GU", "MP", "PG" and "ZZ", and
                // the world default equals the "PG" result.
                name = "Pacific/Port_Moresby";
            }
            else if (id.Equals("West Pacific Standard Time") && regionName.Equals("AQ"))
            {
                name = "Antarctica/DumontDUrville";
            }
            else if (id.Equals("West Pacific Standard Time") && regionName.Equals("FM"))
            {
                // Region "FM" also appears under "Central Pacific Standard Time", where it returns
                // a two-name list instead of this single name.
                name = "Pacific/Truk";
            }
            else if (id.Equals("West Pacific Standard Time") && regionName.Equals("GU"))
            {
                name = "Pacific/Guam";
            }
            else if (id.Equals("West Pacific Standard Time") && regionName.Equals("MP"))
            {
                name = "Pacific/Saipan";
            }
            else if (id.Equals("West Pacific Standard Time") && regionName.Equals("PG"))
            {
                name = "Pacific/Port_Moresby";
            }
            else if (id.Equals("West Pacific Standard Time") && regionName.Equals("ZZ"))
            {
                // Etc/GMT-10 means ten hours ahead of UTC.
                name = "Etc/GMT-10";
            }
            else if ((id.Equals("Yakutsk Standard Time") && regionName.Equals("001")) || (id.Equals("Russian Time Zone 8") && regionName.Equals("RU")))
            {
                // This condition also accepts "Russian Time Zone 8" with "RU", giving the same
                // name as the "RU" branch below. This is the last mapped pair, so reaching it
                // means every earlier condition was tested.
                name = "Asia/Yakutsk";
            }
            else if (id.Equals("Yakutsk Standard Time") && regionName.Equals("RU"))
            {
                name = "Asia/Yakutsk";
            }
            else
            {
                // Reached for a Windows ID with no group, or a region not listed for its ID. For
                // example, "Tokyo Standard Time" with a "US" culture ends here. The result is
                // null, not an empty string.
                name = null;
            }
            // Returns whatever the selected branch stored: one tz name, a space-separated list
            // whose parts callers must split, or null.
            return name;
        }
    }
}
