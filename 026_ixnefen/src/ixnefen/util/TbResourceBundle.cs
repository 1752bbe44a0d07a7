/*
 * Loads an embedded resource of the executing assembly, either as XML holding a revision number or
 * as key=value lines used to look up error messages by code.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ixnefen.util
{
    public class TbResourceBundle
    {
        public TbResourceBundle(String fileName)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            // For the XML resource only revision is set and props stays null; for any other name
            // only props is filled.
            if (fileName.Equals(("Brisania.DataAccess.svninfo")))
            {
                var _xmlDoc = new XmlDocument();
                _xmlDoc.Load(a.GetManifestResourceStream(fileName));
                XmlNodeList _xmlList = _xmlDoc.SelectNodes("/info/entry/commit");
                foreach (XmlNode _iXmlNode in _xmlList)
                {
                    // With several commit nodes, the revision of the last one wins.
                    this.revision = _iXmlNode.Attributes["revision"].Value;
                }
            }
            else
            {
                props = new Dictionary<String, String>();

                using (Stream s = a.GetManifestResourceStream(fileName))
                {
                    using (StreamReader sr = new StreamReader(s))
                    {

                        string strLine = null;
                        while ((strLine = sr.ReadLine()) != null)
                        {
                            // Splits at the first '=', so values may contain '='; lines without
                            // one are skipped, and a repeated key makes Dictionary.Add throw
                            // ArgumentException.
                            int pos = strLine.IndexOf(('='));

                            if (-1 != pos)
                            {
                                props.Add(strLine.Substring(0, pos), strLine.Substring(pos + 1));
                            }
                        }
                    }
                }
            }


        }

        private static String ODP_ERROR_BASE_KEY = "ODP-";




        /// <summary>
        /// The sign is dropped, so -1234 and 1234 both give "ODP-1234".
        /// </summary>
        public static String getKey(int codeNum)
        {
            Int32 absCodeNum = Math.Abs(codeNum);
            return ODP_ERROR_BASE_KEY + Convert.ToString(absCodeNum);
        }

        public virtual String getValue(int codeNum)
        {
            String key = getKey(codeNum);

            // An unknown key makes the indexer throw KeyNotFoundException.
            return this.props[key];
        }

        public virtual String getValue(String key)
        {
            return this.props[key];
        }

        public String getRevision()
        {
            return this.revision;
        }

        Dictionary<String, String> props;
        String revision;




    }
}
