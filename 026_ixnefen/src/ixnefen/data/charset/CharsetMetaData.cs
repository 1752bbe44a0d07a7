/*
 * Maps a .NET culture to an NLS language name using a static table that the static constructor
 * fills once. getNLSLanguage tries a "language_REGION" key first, then falls back to the bare
 * two-letter language code, so region entries override language entries.
 */
using System.Globalization;
using Console = System.Console;
using System;
using System.Collections;
using Map = System.Collections.IDictionary;
using HashMap = System.Collections.Hashtable;

namespace ixnefen.data.charset
{
	public class CharsetMetaData
	{
		//Hashtable for NLS_LANG value
		private static HashMap language;

		static CharsetMetaData()
		{
			// Initial capacity 58 with load factor 1.
			var ___Map = new HashMap(58, 1f);
			{
				___Map[""] = "AMERICAN";
				___Map["ar_EG"] = "EGYPTIAN";
				___Map["ar"] = "ARABIC";
				___Map["as"] = "ASSAMESE";
				___Map["bg"] = "BULGARIAN";
				___Map["bn"] = "BANGLA";
				___Map["ca"] = "CATALAN";
				___Map["cs"] = "CZECH";
				___Map["da"] = "DANISH";
				___Map["de"] = "GERMAN";
				___Map["el"] = "GREEK";
				___Map["en"] = "AMERICAN";
				// A region key wins over the bare code: es-MX finds "es_MX" and gives MEXICAN
				// SPANISH, while es-AR misses "es_AR" and falls back to "es".
				___Map["es_ES"] = "SPANISH";
				___Map["es_MX"] = "MEXICAN SPANISH";
				___Map["es"] = "LATIN AMERICAN SPANISH";
				___Map["et"] = "ESTONIAN";
				___Map["fi"] = "FINNISH";
				___Map["fr_CA"] = "CANADIAN FRENCH";
				___Map["fr"] = "FRENCH";
				___Map["gu"] = "GUJARATI";
				___Map["he"] = "HEBREW";
				___Map["hi"] = "HINDI";
				___Map["hr"] = "CROATIAN";
				___Map["hu"] = "HUNGARIAN";
				___Map["id"] = "INDONESIAN";
				___Map["in"] = "INDONESIAN";
				___Map["is"] = "ICELANDIC";
				___Map["it"] = "ITALIAN";
				___Map["iw"] = "HEBREW";
				___Map["ja"] = "JAPANESE";
				___Map["kn"] = "KANNADA";
				___Map["ko"] = "KOREAN";
				___Map["lt"] = "LITHUANIAN";
				___Map["lv"] = "LATVIAN";
				___Map["mk"] = "MACEDONIAN";
				___Map["ml"] = "MALAYALAM";
				___Map["mr"] = "MARATHI";
				___Map["ms"] = "MALAY";
				___Map["nl"] = "DUTCH";
				___Map["no"] = "NORWEGIAN";
				___Map["or"] = "ORIYA";
				___Map["pa"] = "PUNJABI";
				___Map["pl"] = "POLISH";
				___Map["pt_BR"] = "BRAZILIAN PORTUGUESE";
				___Map["pt"] = "PORTUGUESE";
				___Map["ro"] = "ROMANIAN";
				___Map["ru"] = "RUSSIAN";
				___Map["sk"] = "SLOVAK";
				___Map["sq"] = "ALBANIAN";
				___Map["sl"] = "SLOVENIAN";
				___Map["sv"] = "SWEDISH";
				___Map["ta"] = "TAMIL";
				___Map["te"] = "TELUGU";
				___Map["th"] = "THAI";
				___Map["tr"] = "TURKISH";
				___Map["uk"] = "UKRAINIAN";
				___Map["vi"] = "VIETNAMESE";
				___Map["zh_HK"] = "TRADITIONAL CHINESE";
				___Map["zh_TW"] = "TRADITIONAL CHINESE";
				___Map["zh"] = "SIMPLIFIED CHINESE";
			}
			language = ___Map;
		}
		public static String getNLSLanguage(CultureInfo locale)
		{
			String language = null;
			if (locale.IsNeutralCulture)
			{
				// A neutral culture has no region, so a specific one is built from its language,
				// e.g. "fr" becomes fr-FR, which then misses "fr_FR" and resolves through "fr".
				locale = System.Globalization.CultureInfo.CreateSpecificCulture(locale.TwoLetterISOLanguageName);
			}
			try
			{
				// A missing key makes the Hashtable indexer return null rather than throw, so the
				// catch only handles failures building the RegionInfo; language stays null and the
				// fallback below runs.
				language = (String) CharsetMetaData.language[locale.TwoLetterISOLanguageName + "_" + new RegionInfo(locale.LCID).TwoLetterISORegionName];
			}
			catch
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("getNLSLanguage, ", locale.LCID);
				}
			}
			
			if (language == null)
			{
				language = (String) CharsetMetaData.language[locale.TwoLetterISOLanguageName];
			}

			// Null when neither key is in the table.
			return language;
		}
	}
}
