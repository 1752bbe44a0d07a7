using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ixnefen.data
{
    public partial class ZoneInfo
    {
        private static string convertWindowTimeZonetoTimeZoneID(string name)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            if (currentCulture.IsNeutralCulture)
            {
                currentCulture = CultureInfo.CreateSpecificCulture(currentCulture.TwoLetterISOLanguageName);
            }
            string str2 = null;
            try
            {
                str2 = new RegionInfo(currentCulture.LCID).TwoLetterISORegionName;
            }
            catch
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("convertWindowTimeZonetoTimeZoneID, ", new object[] { currentCulture.LCID });
                }
            }
            if (str2 == null)
            {
                return null;
            }
            string id = TimeZoneInfo.Local.Id;
            if (id.Equals("AUS Central Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Darwin";
            }
            else if (id.Equals("AUS Central Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Darwin";
            }
            else if (id.Equals("AUS Eastern Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Sydney";
            }
            else if (id.Equals("AUS Eastern Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Sydney Australia/Melbourne";
            }
            else if (id.Equals("Afghanistan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Kabul";
            }
            else if (id.Equals("Afghanistan Standard Time") && str2.Equals("AF"))
            {
                name = "Asia/Kabul";
            }
            else if (id.Equals("Alaskan Standard Time") && str2.Equals("001"))
            {
                name = "America/Anchorage";
            }
            else if (id.Equals("Alaskan Standard Time") && str2.Equals("US"))
            {
                name = "America/Anchorage America/Juneau America/Nome America/Sitka America/Yakutat";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Riyadh";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("BH"))
            {
                name = "Asia/Bahrain";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("KW"))
            {
                name = "Asia/Kuwait";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("QA"))
            {
                name = "Asia/Qatar";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("SA"))
            {
                name = "Asia/Riyadh";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("YE"))
            {
                name = "Asia/Aden";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Dubai";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("AE"))
            {
                name = "Asia/Dubai";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("OM"))
            {
                name = "Asia/Muscat";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-4";
            }
            else if (id.Equals("Arabic Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Baghdad";
            }
            else if (id.Equals("Arabic Standard Time") && str2.Equals("IQ"))
            {
                name = "Asia/Baghdad";
            }
            else if (id.Equals("Argentina Standard Time") && str2.Equals("001"))
            {
                name = "America/Buenos_Aires";
            }
            else if (id.Equals("Argentina Standard Time") && str2.Equals("AR"))
            {
                name = "America/Buenos_Aires America/Argentina/La_Rioja America/Argentina/Rio_Gallegos America/Argentina/Salta America/Argentina/San_Juan America/Argentina/San_Luis America/Argentina/Tucuman America/Argentina/Ushuaia America/Catamarca America/Cordoba America/Jujuy America/Mendoza";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("001"))
            {
                name = "America/Halifax";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("BM"))
            {
                name = "Atlantic/Bermuda";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("CA"))
            {
                name = "America/Halifax America/Glace_Bay America/Goose_Bay America/Moncton";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("GL"))
            {
                name = "America/Thule";
            }
            else if (id.Equals("Azerbaijan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Baku";
            }
            else if (id.Equals("Azerbaijan Standard Time") && str2.Equals("AZ"))
            {
                name = "Asia/Baku";
            }
            else if (id.Equals("Azores Standard Time") && str2.Equals("001"))
            {
                name = "Atlantic/Azores";
            }
            else if (id.Equals("Azores Standard Time") && str2.Equals("GL"))
            {
                name = "America/Scoresbysund";
            }
            else if (id.Equals("Azores Standard Time") && str2.Equals("PT"))
            {
                name = "Atlantic/Azores";
            }
            else if (id.Equals("Bahia Standard Time") && str2.Equals("001"))
            {
                name = "America/Bahia";
            }
            else if (id.Equals("Bahia Standard Time") && str2.Equals("BR"))
            {
                name = "America/Bahia";
            }
            else if (id.Equals("Bangladesh Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Dhaka";
            }
            else if (id.Equals("Bangladesh Standard Time") && str2.Equals("BD"))
            {
                name = "Asia/Dhaka";
            }
            else if (id.Equals("Bangladesh Standard Time") && str2.Equals("BT"))
            {
                name = "Asia/Thimphu";
            }
            else if (id.Equals("Canada Central Standard Time") && str2.Equals("001"))
            {
                name = "America/Regina";
            }
            else if (id.Equals("Canada Central Standard Time") && str2.Equals("CA"))
            {
                name = "America/Regina America/Swift_Current";
            }
            else if (id.Equals("Cape Verde Standard Time") && str2.Equals("001"))
            {
                name = "Atlantic/Cape_Verde";
            }
            else if (id.Equals("Cape Verde Standard Time") && str2.Equals("CV"))
            {
                name = "Atlantic/Cape_Verde";
            }
            else if (id.Equals("Cape Verde Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+1";
            }
            else if (id.Equals("Caucasus Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Yerevan";
            }
            else if (id.Equals("Caucasus Standard Time") && str2.Equals("AM"))
            {
                name = "Asia/Yerevan";
            }
            else if (id.Equals("Cen. Australia Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Adelaide";
            }
            else if (id.Equals("Cen. Australia Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Adelaide Australia/Broken_Hill";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("001"))
            {
                name = "America/Guatemala";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("BZ"))
            {
                name = "America/Belize";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("CR"))
            {
                name = "America/Costa_Rica";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("EC"))
            {
                name = "Pacific/Galapagos";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("GT"))
            {
                name = "America/Guatemala";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("HN"))
            {
                name = "America/Tegucigalpa";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("NI"))
            {
                name = "America/Managua";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("SV"))
            {
                name = "America/El_Salvador";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+6";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Almaty";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Vostok";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("IO"))
            {
                name = "Indian/Chagos";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("KG"))
            {
                name = "Asia/Bishkek";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("KZ"))
            {
                name = "Asia/Almaty Asia/Qyzylorda";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-6";
            }
            else if (id.Equals("Central Brazilian Standard Time") && str2.Equals("001"))
            {
                name = "America/Cuiaba";
            }
            else if (id.Equals("Central Brazilian Standard Time") && str2.Equals("BR"))
            {
                name = "America/Cuiaba America/Campo_Grande";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Budapest";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("AL"))
            {
                name = "Europe/Tirane";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("CZ"))
            {
                name = "Europe/Prague";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("HU"))
            {
                name = "Europe/Budapest";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("ME"))
            {
                name = "Europe/Podgorica";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("RS"))
            {
                name = "Europe/Belgrade";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("SI"))
            {
                name = "Europe/Ljubljana";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("SK"))
            {
                name = "Europe/Bratislava";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Warsaw";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("BA"))
            {
                name = "Europe/Sarajevo";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("HR"))
            {
                name = "Europe/Zagreb";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("MK"))
            {
                name = "Europe/Skopje";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("PL"))
            {
                name = "Europe/Warsaw";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Guadalcanal";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Macquarie";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("FM"))
            {
                name = "Pacific/Ponape Pacific/Kosrae";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("NC"))
            {
                name = "Pacific/Noumea";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("SB"))
            {
                name = "Pacific/Guadalcanal";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("VU"))
            {
                name = "Pacific/Efate";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-11";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("001"))
            {
                name = "America/Chicago";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("CA"))
            {
                name = "America/Winnipeg America/Rainy_River America/Rankin_Inlet America/Resolute";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("MX"))
            {
                name = "America/Matamoros";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("US"))
            {
                name = "America/Chicago America/Indiana/Knox America/Indiana/Tell_City America/Menominee America/North_Dakota/Beulah America/North_Dakota/Center America/North_Dakota/New_Salem";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("ZZ"))
            {
                name = "CST6CDT";
            }
            else if (id.Equals("Central Standard Time (Mexico)") && str2.Equals("001"))
            {
                name = "America/Mexico_City";
            }
            else if (id.Equals("Central Standard Time (Mexico)") && str2.Equals("MX"))
            {
                name = "America/Mexico_City America/Bahia_Banderas America/Cancun America/Merida America/Monterrey";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Shanghai";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("CN"))
            {
                name = "Asia/Chongqing";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("HK"))
            {
                name = "Asia/Hong_Kong";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("MO"))
            {
                name = "Asia/Macau";
            }
            else if (id.Equals("Dateline Standard Time") && str2.Equals("001"))
            {
                name = "Etc/GMT+12";
            }
            else if (id.Equals("Dateline Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+12";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Nairobi";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Syowa";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("DJ"))
            {
                name = "Africa/Djibouti";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("ER"))
            {
                name = "Africa/Asmera";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("ET"))
            {
                name = "Africa/Addis_Ababa";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("KE"))
            {
                name = "Africa/Nairobi";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("KM"))
            {
                name = "Indian/Comoro";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("MG"))
            {
                name = "Indian/Antananarivo";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("SD"))
            {
                name = "Africa/Khartoum";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("SO"))
            {
                name = "Africa/Mogadishu";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("SS"))
            {
                name = "Africa/Juba";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("TZ"))
            {
                name = "Africa/Dar_es_Salaam";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("UG"))
            {
                name = "Africa/Kampala";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("YT"))
            {
                name = "Indian/Mayotte";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-3";
            }
            else if (id.Equals("E. Australia Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Brisbane";
            }
            else if (id.Equals("E. Australia Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Brisbane Australia/Lindeman";
            }
            else if (id.Equals("E. Europe Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Nicosia";
            }
            else if (id.Equals("E. Europe Standard Time") && str2.Equals("CY"))
            {
                name = "Asia/Nicosia";
            }
            else if (id.Equals("E. South America Standard Time") && str2.Equals("001"))
            {
                name = "America/Sao_Paulo";
            }
            else if (id.Equals("E. South America Standard Time") && str2.Equals("BR"))
            {
                name = "America/Sao_Paulo";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("001"))
            {
                name = "America/New_York";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("BS"))
            {
                name = "America/Nassau";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("CA"))
            {
                name = "America/Toronto America/Iqaluit America/Montreal America/Nipigon America/Pangnirtung America/Thunder_Bay";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("TC"))
            {
                name = "America/Grand_Turk";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("US"))
            {
                name = "America/New_York America/Detroit America/Indiana/Petersburg America/Indiana/Vincennes America/Indiana/Winamac America/Kentucky/Monticello America/Louisville";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("ZZ"))
            {
                name = "EST5EDT";
            }
            else if (id.Equals("Egypt Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Cairo";
            }
            else if (id.Equals("Egypt Standard Time") && str2.Equals("EG"))
            {
                name = "Africa/Cairo";
            }
            else if (id.Equals("Egypt Standard Time") && str2.Equals("PS"))
            {
                name = "Asia/Gaza Asia/Hebron";
            }
            else if ((id.Equals("Ekaterinburg Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 4") && str2.Equals("RU")))
            {
                name = "Asia/Yekaterinburg";
            }
            else if (id.Equals("Ekaterinburg Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Yekaterinburg";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Kiev";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("AX"))
            {
                name = "Europe/Mariehamn";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("BG"))
            {
                name = "Europe/Sofia";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("EE"))
            {
                name = "Europe/Tallinn";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("FI"))
            {
                name = "Europe/Helsinki";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("LT"))
            {
                name = "Europe/Vilnius";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("LV"))
            {
                name = "Europe/Riga";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("UA"))
            {
                name = "Europe/Kiev Europe/Simferopol Europe/Uzhgorod Europe/Zaporozhye";
            }
            else if (id.Equals("Fiji Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Fiji";
            }
            else if (id.Equals("Fiji Standard Time") && str2.Equals("FJ"))
            {
                name = "Pacific/Fiji";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("001"))
            {
                name = "Europe/London";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("ES"))
            {
                name = "Atlantic/Canary";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("FO"))
            {
                name = "Atlantic/Faeroe";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("GB"))
            {
                name = "Europe/London";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("GG"))
            {
                name = "Europe/Guernsey";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("IE"))
            {
                name = "Europe/Dublin";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("IM"))
            {
                name = "Europe/Isle_of_Man";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("JE"))
            {
                name = "Europe/Jersey";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("PT"))
            {
                name = "Europe/Lisbon Atlantic/Madeira";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Bucharest";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("GR"))
            {
                name = "Europe/Athens";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("MD"))
            {
                name = "Europe/Chisinau";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("RO"))
            {
                name = "Europe/Bucharest";
            }
            else if (id.Equals("Georgian Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tbilisi";
            }
            else if (id.Equals("Georgian Standard Time") && str2.Equals("GE"))
            {
                name = "Asia/Tbilisi";
            }
            else if (id.Equals("Greenland Standard Time") && str2.Equals("001"))
            {
                name = "America/Godthab";
            }
            else if (id.Equals("Greenland Standard Time") && str2.Equals("GL"))
            {
                name = "America/Godthab";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("001"))
            {
                name = "Atlantic/Reykjavik";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("BF"))
            {
                name = "Africa/Ouagadougou";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("CI"))
            {
                name = "Africa/Abidjan";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("EH"))
            {
                name = "Africa/El_Aaiun";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GH"))
            {
                name = "Africa/Accra";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GM"))
            {
                name = "Africa/Banjul";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GN"))
            {
                name = "Africa/Conakry";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GW"))
            {
                name = "Africa/Bissau";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("IS"))
            {
                name = "Atlantic/Reykjavik";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("LR"))
            {
                name = "Africa/Monrovia";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("ML"))
            {
                name = "Africa/Bamako";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("MR"))
            {
                name = "Africa/Nouakchott";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("SH"))
            {
                name = "Atlantic/St_Helena";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("SL"))
            {
                name = "Africa/Freetown";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("SN"))
            {
                name = "Africa/Dakar";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("ST"))
            {
                name = "Africa/Sao_Tome";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("TG"))
            {
                name = "Africa/Lome";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Honolulu";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("CK"))
            {
                name = "Pacific/Rarotonga";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("PF"))
            {
                name = "Pacific/Tahiti";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("TK"))
            {
                name = "Pacific/Fakaofo";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("UM"))
            {
                name = "Pacific/Johnston";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("US"))
            {
                name = "Pacific/Honolulu";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+10";
            }
            else if (id.Equals("India Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Calcutta";
            }
            else if (id.Equals("India Standard Time") && str2.Equals("IN"))
            {
                name = "Asia/Calcutta";
            }
            else if (id.Equals("Iran Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tehran";
            }
            else if (id.Equals("Iran Standard Time") && str2.Equals("IR"))
            {
                name = "Asia/Tehran";
            }
            else if (id.Equals("Israel Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Jerusalem";
            }
            else if (id.Equals("Israel Standard Time") && str2.Equals("IL"))
            {
                name = "Asia/Jerusalem";
            }
            else if (id.Equals("Jordan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Amman";
            }
            else if (id.Equals("Jordan Standard Time") && str2.Equals("JO"))
            {
                name = "Asia/Amman";
            }
            else if ((id.Equals("Kaliningrad Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 1") && str2.Equals("RU")))
            {
                name = "Europe/Kaliningrad";
            }
            else if (id.Equals("Kaliningrad Standard Time") && str2.Equals("BY"))
            {
                name = "Europe/Minsk";
            }
            else if (id.Equals("Kaliningrad Standard Time") && str2.Equals("RU"))
            {
                name = "Europe/Kaliningrad";
            }
            else if (id.Equals("Korea Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Seoul";
            }
            else if (id.Equals("Korea Standard Time") && str2.Equals("KP"))
            {
                name = "Asia/Pyongyang";
            }
            else if (id.Equals("Korea Standard Time") && str2.Equals("KR"))
            {
                name = "Asia/Seoul";
            }
            else if (id.Equals("Magadan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Magadan";
            }
            else if (id.Equals("Magadan Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Magadan Asia/Anadyr Asia/Kamchatka";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("001"))
            {
                name = "Indian/Mauritius";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("MU"))
            {
                name = "Indian/Mauritius";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("RE"))
            {
                name = "Indian/Reunion";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("SC"))
            {
                name = "Indian/Mahe";
            }
            else if (id.Equals("Middle East Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Beirut";
            }
            else if (id.Equals("Middle East Standard Time") && str2.Equals("LB"))
            {
                name = "Asia/Beirut";
            }
            else if (id.Equals("Montevideo Standard Time") && str2.Equals("001"))
            {
                name = "America/Montevideo";
            }
            else if (id.Equals("Montevideo Standard Time") && str2.Equals("UY"))
            {
                name = "America/Montevideo";
            }
            else if (id.Equals("Morocco Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Casablanca";
            }
            else if (id.Equals("Morocco Standard Time") && str2.Equals("MA"))
            {
                name = "Africa/Casablanca";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("001"))
            {
                name = "America/Denver";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("CA"))
            {
                name = "America/Edmonton America/Cambridge_Bay America/Inuvik America/Yellowknife";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("MX"))
            {
                name = "America/Ojinaga";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("US"))
            {
                name = "America/Denver America/Boise America/Shiprock";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("ZZ"))
            {
                name = "MST7MDT";
            }
            else if (id.Equals("Mountain Standard Time (Mexico)") && str2.Equals("001"))
            {
                name = "America/Chihuahua";
            }
            else if (id.Equals("Mountain Standard Time (Mexico)") && str2.Equals("MX"))
            {
                name = "America/Chihuahua America/Mazatlan";
            }
            else if (id.Equals("Myanmar Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Rangoon";
            }
            else if (id.Equals("Myanmar Standard Time") && str2.Equals("CC"))
            {
                name = "Indian/Cocos";
            }
            else if (id.Equals("Myanmar Standard Time") && str2.Equals("MM"))
            {
                name = "Asia/Rangoon";
            }
            else if ((id.Equals("N. Central Asia Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 5") && str2.Equals("RU")))
            {
                name = "Asia/Novosibirsk";
            }
            else if (id.Equals("N. Central Asia Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Novosibirsk";
            }
            else if (id.Equals("Namibia Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Windhoek";
            }
            else if (id.Equals("Namibia Standard Time") && str2.Equals("NA"))
            {
                name = "Africa/Windhoek";
            }
            else if (id.Equals("Nepal Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Katmandu";
            }
            else if (id.Equals("Nepal Standard Time") && str2.Equals("NP"))
            {
                name = "Asia/Katmandu";
            }
            else if (id.Equals("New Zealand Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Auckland";
            }
            else if (id.Equals("New Zealand Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/South_Pole Antarctica/McMurdo";
            }
            else if (id.Equals("New Zealand Standard Time") && str2.Equals("NZ"))
            {
                name = "Pacific/Auckland";
            }
            else if (id.Equals("Newfoundland Standard Time") && str2.Equals("001"))
            {
                name = "America/St_Johns";
            }
            else if (id.Equals("Newfoundland Standard Time") && str2.Equals("CA"))
            {
                name = "America/St_Johns";
            }
            else if (id.Equals("North Asia East Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Irkutsk";
            }
            else if ((id.Equals("North Asia East Standard Time") && str2.Equals("RU")) || (id.Equals("Russian Time Zone 7") && str2.Equals("RU")))
            {
                name = "Asia/Irkutsk";
            }
            else if ((id.Equals("North Asia Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 6") && str2.Equals("RU")))
            {
                name = "Asia/Krasnoyarsk";
            }
            else if (id.Equals("North Asia Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Krasnoyarsk";
            }
            else if (id.Equals("Pacific SA Standard Time") && str2.Equals("001"))
            {
                name = "America/Santiago";
            }
            else if (id.Equals("Pacific SA Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Palmer";
            }
            else if (id.Equals("Pacific SA Standard Time") && str2.Equals("CL"))
            {
                name = "America/Santiago";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("001"))
            {
                name = "America/Los_Angeles";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("CA"))
            {
                name = "America/Vancouver America/Dawson America/Whitehorse";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("MX"))
            {
                name = "America/Tijuana";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("US"))
            {
                name = "America/Los_Angeles";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "PST8PDT";
            }
            else if (id.Equals("Pacific Standard Time (Mexico)") && str2.Equals("001"))
            {
                name = "America/Santa_Isabel";
            }
            else if (id.Equals("Pacific Standard Time (Mexico)") && str2.Equals("MX"))
            {
                name = "America/Santa_Isabel";
            }
            else if (id.Equals("Pakistan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Karachi";
            }
            else if (id.Equals("Pakistan Standard Time") && str2.Equals("PK"))
            {
                name = "Asia/Karachi";
            }
            else if (id.Equals("Paraguay Standard Time") && str2.Equals("001"))
            {
                name = "America/Asuncion";
            }
            else if (id.Equals("Paraguay Standard Time") && str2.Equals("PY"))
            {
                name = "America/Asuncion";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Paris";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("BE"))
            {
                name = "Europe/Brussels";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("DK"))
            {
                name = "Europe/Copenhagen";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("ES"))
            {
                name = "Europe/Madrid Africa/Ceuta";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("FR"))
            {
                name = "Europe/Paris";
            }
            else if ((id.Equals("Russian Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 2") && str2.Equals("RU")))
            {
                name = "Europe/Moscow";
            }
            else if (id.Equals("Russian Standard Time") && str2.Equals("RU"))
            {
                name = "Europe/Moscow";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("001"))
            {
                name = "America/Cayenne";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Rothera";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("BR"))
            {
                name = "America/Fortaleza America/Araguaina America/Belem America/Maceio America/Recife America/Santarem";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("GF"))
            {
                name = "America/Cayenne";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("SR"))
            {
                name = "America/Paramaribo";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+3";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("001"))
            {
                name = "America/Bogota";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("CA"))
            {
                name = "America/Coral_Harbour";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("CO"))
            {
                name = "America/Bogota";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("EC"))
            {
                name = "America/Guayaquil";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("HT"))
            {
                name = "America/Port-au-Prince";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("JM"))
            {
                name = "America/Jamaica";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("KY"))
            {
                name = "America/Cayman";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("PA"))
            {
                name = "America/Panama";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("PE"))
            {
                name = "America/Lima";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+5";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("001"))
            {
                name = "America/La_Paz";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("AG"))
            {
                name = "America/Antigua";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("AI"))
            {
                name = "America/Anguilla";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("AW"))
            {
                name = "America/Aruba";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BB"))
            {
                name = "America/Barbados";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BL"))
            {
                name = "America/St_Barthelemy";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BO"))
            {
                name = "America/La_Paz";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BR"))
            {
                name = "America/Manaus America/Boa_Vista America/Eirunepe America/Porto_Velho America/Rio_Branco";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("CA"))
            {
                name = "America/Blanc-Sablon";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("CW"))
            {
                name = "America/Curacao";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("DM"))
            {
                name = "America/Dominica";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("DO"))
            {
                name = "America/Santo_Domingo";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("GD"))
            {
                name = "America/Grenada";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("GP"))
            {
                name = "America/Guadeloupe";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("GY"))
            {
                name = "America/Guyana";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("KN"))
            {
                name = "America/St_Kitts";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("LC"))
            {
                name = "America/St_Lucia";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("MF"))
            {
                name = "America/Marigot";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("MQ"))
            {
                name = "America/Martinique";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("MS"))
            {
                name = "America/Montserrat";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("PR"))
            {
                name = "America/Puerto_Rico";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("TT"))
            {
                name = "America/Port_of_Spain";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("VC"))
            {
                name = "America/St_Vincent";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("VG"))
            {
                name = "America/Tortola";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("VI"))
            {
                name = "America/St_Thomas";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+4";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Bangkok";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Davis";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("CX"))
            {
                name = "Indian/Christmas";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("ID"))
            {
                name = "Asia/Jakarta";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("KH"))
            {
                name = "Asia/Phnom_Penh";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("LA"))
            {
                name = "Asia/Vientiane";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("MN"))
            {
                name = "Asia/Hovd";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("TH"))
            {
                name = "Asia/Bangkok";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("VN"))
            {
                name = "Asia/Saigon";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-7";
            }
            else if (id.Equals("Samoa Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Apia";
            }
            else if (id.Equals("Samoa Standard Time") && str2.Equals("WS"))
            {
                name = "Pacific/Apia";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Singapore";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("BN"))
            {
                name = "Asia/Brunei";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("ID"))
            {
                name = "Asia/Makassar";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("MY"))
            {
                name = "Asia/Kuala_Lumpur Asia/Kuching";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("PH"))
            {
                name = "Asia/Manila";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("SG"))
            {
                name = "Asia/Singapore";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-8";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Johannesburg";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("BI"))
            {
                name = "Africa/Bujumbura";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("BW"))
            {
                name = "Africa/Gaborone";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("CD"))
            {
                name = "Africa/Lubumbashi";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("LS"))
            {
                name = "Africa/Maseru";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("LY"))
            {
                name = "Africa/Tripoli";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("MW"))
            {
                name = "Africa/Blantyre";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("MZ"))
            {
                name = "Africa/Maputo";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("RW"))
            {
                name = "Africa/Kigali";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("SZ"))
            {
                name = "Africa/Mbabane";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZA"))
            {
                name = "Africa/Johannesburg";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZM"))
            {
                name = "Africa/Lusaka";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZW"))
            {
                name = "Africa/Harare";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-2";
            }
            else if (id.Equals("Sri Lanka Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Colombo";
            }
            else if (id.Equals("Sri Lanka Standard Time") && str2.Equals("LK"))
            {
                name = "Asia/Colombo";
            }
            else if (id.Equals("Syria Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Damascus";
            }
            else if (id.Equals("Syria Standard Time") && str2.Equals("SY"))
            {
                name = "Asia/Damascus";
            }
            else if (id.Equals("Taipei Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Taipei";
            }
            else if (id.Equals("Taipei Standard Time") && str2.Equals("TW"))
            {
                name = "Asia/Taipei";
            }
            else if (id.Equals("Tasmania Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Hobart";
            }
            else if (id.Equals("Tasmania Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Hobart Australia/Currie";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tokyo";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("ID"))
            {
                name = "Asia/Jayapura";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("JP"))
            {
                name = "Asia/Tokyo";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("PW"))
            {
                name = "Pacific/Palau";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("TL"))
            {
                name = "Asia/Dili";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-9";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Tongatapu";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("KI"))
            {
                name = "Pacific/Enderbury";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("TO"))
            {
                name = "Pacific/Tongatapu";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-13";
            }
            else if (id.Equals("Turkey Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Istanbul";
            }
            else if (id.Equals("Turkey Standard Time") && str2.Equals("TR"))
            {
                name = "Europe/Istanbul";
            }
            else if (id.Equals("US Eastern Standard Time") && str2.Equals("001"))
            {
                name = "America/Indianapolis";
            }
            else if (id.Equals("US Eastern Standard Time") && str2.Equals("US"))
            {
                name = "America/Indianapolis America/Indiana/Marengo America/Indiana/Vevay";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("001"))
            {
                name = "America/Phoenix";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("CA"))
            {
                name = "America/Dawson_Creek";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("MX"))
            {
                name = "America/Hermosillo";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("US"))
            {
                name = "America/Phoenix";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+7";
            }
            else if (id.Equals("UTC") && str2.Equals("001"))
            {
                name = "Etc/GMT";
            }
            else if (id.Equals("UTC") && str2.Equals("GL"))
            {
                name = "America/Danmarkshavn";
            }
            else if (id.Equals("UTC") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT";
            }
            else if (id.Equals("UTC+12") && str2.Equals("001"))
            {
                name = "Etc/GMT-12";
            }
            else if (id.Equals("UTC+12") && str2.Equals("KI"))
            {
                name = "Pacific/Tarawa";
            }
            else if (id.Equals("UTC+12") && str2.Equals("MH"))
            {
                name = "Pacific/Majuro Pacific/Kwajalein";
            }
            else if (id.Equals("UTC+12") && str2.Equals("NR"))
            {
                name = "Pacific/Nauru";
            }
            else if (id.Equals("UTC+12") && str2.Equals("TV"))
            {
                name = "Pacific/Funafuti";
            }
            else if (id.Equals("UTC+12") && str2.Equals("UM"))
            {
                name = "Pacific/Wake";
            }
            else if (id.Equals("UTC+12") && str2.Equals("WF"))
            {
                name = "Pacific/Wallis";
            }
            else if (id.Equals("UTC+12") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-12";
            }
            else if (id.Equals("UTC-02") && str2.Equals("001"))
            {
                name = "Etc/GMT+2";
            }
            else if (id.Equals("UTC-02") && str2.Equals("BR"))
            {
                name = "America/Noronha";
            }
            else if (id.Equals("UTC-02") && str2.Equals("GS"))
            {
                name = "Atlantic/South_Georgia";
            }
            else if (id.Equals("UTC-02") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+2";
            }
            else if (id.Equals("UTC-11") && str2.Equals("001"))
            {
                name = "Etc/GMT+11";
            }
            else if (id.Equals("UTC-11") && str2.Equals("AS"))
            {
                name = "Pacific/Pago_Pago";
            }
            else if (id.Equals("UTC-11") && str2.Equals("NU"))
            {
                name = "Pacific/Niue";
            }
            else if (id.Equals("UTC-11") && str2.Equals("UM"))
            {
                name = "Pacific/Midway";
            }
            else if (id.Equals("UTC-11") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+11";
            }
            else if (id.Equals("Ulaanbaatar Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Ulaanbaatar";
            }
            else if (id.Equals("Ulaanbaatar Standard Time") && str2.Equals("MN"))
            {
                name = "Asia/Ulaanbaatar Asia/Choibalsan";
            }
            else if (id.Equals("Venezuela Standard Time") && str2.Equals("001"))
            {
                name = "America/Caracas";
            }
            else if (id.Equals("Venezuela Standard Time") && str2.Equals("VE"))
            {
                name = "America/Caracas";
            }
            else if (id.Equals("Vladivostok Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Vladivostok";
            }
            else if (id.Equals("Vladivostok Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Vladivostok Asia/Sakhalin";
            }
            else if (id.Equals("W. Australia Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Perth";
            }
            else if (id.Equals("W. Australia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Casey";
            }
            else if (id.Equals("W. Australia Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Perth";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Lagos";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("AO"))
            {
                name = "Africa/Luanda";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("BJ"))
            {
                name = "Africa/Porto-Novo";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CD"))
            {
                name = "Africa/Kinshasa";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CF"))
            {
                name = "Africa/Bangui";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CG"))
            {
                name = "Africa/Brazzaville";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CM"))
            {
                name = "Africa/Douala";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("DZ"))
            {
                name = "Africa/Algiers";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("GA"))
            {
                name = "Africa/Libreville";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("GQ"))
            {
                name = "Africa/Malabo";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("NE"))
            {
                name = "Africa/Niamey";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("NG"))
            {
                name = "Africa/Lagos";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("TD"))
            {
                name = "Africa/Ndjamena";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("TN"))
            {
                name = "Africa/Tunis";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-1";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Berlin";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("AD"))
            {
                name = "Europe/Andorra";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("AT"))
            {
                name = "Europe/Vienna";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("CH"))
            {
                name = "Europe/Zurich";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("DE"))
            {
                name = "Europe/Berlin";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("GI"))
            {
                name = "Europe/Gibraltar";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("IT"))
            {
                name = "Europe/Rome";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("LI"))
            {
                name = "Europe/Vaduz";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("LU"))
            {
                name = "Europe/Luxembourg";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("MC"))
            {
                name = "Europe/Monaco";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("MT"))
            {
                name = "Europe/Malta";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("NL"))
            {
                name = "Europe/Amsterdam";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("NO"))
            {
                name = "Europe/Oslo";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("SE"))
            {
                name = "Europe/Stockholm";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("SJ"))
            {
                name = "Arctic/Longyearbyen";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("SM"))
            {
                name = "Europe/San_Marino";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("VA"))
            {
                name = "Europe/Vatican";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tashkent";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Mawson";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("KZ"))
            {
                name = "Asia/Oral Asia/Aqtau Asia/Aqtobe";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("MV"))
            {
                name = "Indian/Maldives";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("TF"))
            {
                name = "Indian/Kerguelen";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("TJ"))
            {
                name = "Asia/Dushanbe";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("TM"))
            {
                name = "Asia/Ashgabat";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("UZ"))
            {
                name = "Asia/Tashkent Asia/Samarkand";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-5";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Port_Moresby";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/DumontDUrville";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("FM"))
            {
                name = "Pacific/Truk";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("GU"))
            {
                name = "Pacific/Guam";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("MP"))
            {
                name = "Pacific/Saipan";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("PG"))
            {
                name = "Pacific/Port_Moresby";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-10";
            }
            else if ((id.Equals("Yakutsk Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 8") && str2.Equals("RU")))
            {
                name = "Asia/Yakutsk";
            }
            else if (id.Equals("Yakutsk Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Yakutsk";
            }
            else
            {
                name = null;
            }
            return name;
        }
    }
}
