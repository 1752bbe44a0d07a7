/*
 * Interactively edits a set of database connection entries and saves them to a file whose name can
 * end in a suffix given on the command line. Main reads the arguments, loads any existing file,
 * and makes sure there are three named entries: a main one and two derived ones. ConnInfo prompts
 * the user for each field of the main entry. The derived entries then either take exact copies of
 * the main entry or are seeded from it and prompted separately. The result is written back, and
 * copied into a Service folder if that folder exists.
 */
using System;
using System.IO;

namespace FenlaVan.Data.Conn.Config.App
{
    class Program
    {
        /// <summary>
        /// Holds "Y" once the -multipledb flag has been seen, otherwise "N". Main checks it to
        /// decide whether the derived entries get their own prompts.
        /// </summary>
        private static string _IsMultipleDB = "N";
        /// <summary>
        /// Empty means the plain file name. Otherwise it is appended to it, so ".dev" gives
        /// FenlaVan.DBConnConfig.Info.dev.
        /// </summary>
        private static string _DBConnInfoExtName = "";

        public static string DBConnInfoExtName { get => _DBConnInfoExtName; }

        /// <summary>
        /// Flags are matched without regard to case. If a flag is repeated, the last -configextname
        /// value wins.
        /// </summary>
        public static void SetDBConnInfoExtName(string[] args)
        {
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i].ToLower() == "-configextname")
                    _DBConnInfoExtName = args[i + 1];
                else if (args[i].ToLower() == "-multipledb")
                {
                    _IsMultipleDB = "Y";
                    Console.WriteLine("- Multiple DB -");
                }
            }
        }
        static void Main(string[] args)
        {
            SetDBConnInfoExtName(args);
            var dbconnConfig = new Big2DBConnConfig("YOUR_DBCONNCONFIG_ENCRYPTION_KEY");
            // If loading throws, the error is swallowed and editing starts from whatever the
            // config object holds.
            if (File.Exists($"FenlaVan.DBConnConfig.Info" + DBConnInfoExtName))
            {
                try
                {
                    dbconnConfig.LoadFromJsonFileWithEncrypt($"FenlaVan.DBConnConfig.Info" + DBConnInfoExtName);
                }
                catch { }
            }
            // Missing entries are created here so the three steps below always have targets. An
            // entry already in the file keeps its stored values, and those appear as the current
            // answers in the prompts.
            var item = dbconnConfig.GetItem("FENLAVAN_2ND");
            if (item == null)
            {
                item = new Big2DBConnConfigItem(dbconnConfig, "FENLAVAN_2ND");
                dbconnConfig.AddItem(item);
            }
            var item_oper = dbconnConfig.GetItem("FENLAVAN_2ND_OPER");
            if (item_oper == null)
            {
                item_oper = new Big2DBConnConfigItem(dbconnConfig, "FENLAVAN_2ND_OPER");
                dbconnConfig.AddItem(item_oper);
            }
            var item_sysjob = dbconnConfig.GetItem("FENLAVAN_2ND_SYSJOB");
            if (item_sysjob == null)
            {
                item_sysjob = new Big2DBConnConfigItem(dbconnConfig, "FENLAVAN_2ND_SYSJOB");
                dbconnConfig.AddItem(item_sysjob);
            }
            ConnInfo(item);
            // In single-database mode the derived entries are overwritten with the main entry's
            // values every run. In multiple-database mode they are seeded only when new, then
            // prompted.
            if (_IsMultipleDB != "Y")
            {
                CopyItemSame(item, item_oper);
                CopyItemSame(item, item_sysjob);
            }
            else
            {
                CopyItem(item, item_oper, "_OPER");
                ConnInfo(item_oper);
                CopyItem(item, item_sysjob, "_SYSJOB");
                ConnInfo(item_sysjob);
            }
            dbconnConfig.SaveToJsonFileWithEncrypt("FenlaVan.DBConnConfig.Info" + DBConnInfoExtName);
            // The branch only picks the overwrite flag: an existing copy is replaced, otherwise a
            // new one is written.
            if (Directory.Exists("Service"))
            {
                if (File.Exists("Service/FenlaVan.DBConnConfig.Info" + DBConnInfoExtName))
                {
                    File.Copy("FenlaVan.DBConnConfig.Info" + DBConnInfoExtName
                        , "Service/FenlaVan.DBConnConfig.Info" + DBConnInfoExtName, true);

                }
                else
                {
                    File.Copy("FenlaVan.DBConnConfig.Info" + DBConnInfoExtName
                        , "Service/FenlaVan.DBConnConfig.Info" + DBConnInfoExtName);

                }
            }
        }
        /// <summary>
        /// Acts only on an entry that has no provider yet, so entries already in the file are never
        /// reseeded. The suffix is applied where the provider puts the database name. For Oracle it
        /// goes on the login: FENLAVAN_2ND becomes FENLAVAN_2ND_OPER. For the others it goes on the
        /// connection string: Initial Catalog=FENLAVAN_2ND becomes Initial
        /// Catalog=FENLAVAN_2ND_OPER.
        /// </summary>
        private static void CopyItem(Big2DBConnConfigItem itemFrom, Big2DBConnConfigItem itemTo, string strADDINFO)
        {
            if (itemTo.DataProvider == null)
            {
                itemTo.DataProvider = itemFrom.DataProvider;
                itemTo.DataSource = itemFrom.DataSource;
                // For Oracle the connection string is left unset here; ConnInfo later fills it
                // with an empty string.
                if (itemFrom.DataProvider != "Oracle")
                    itemTo.ConnectionString = itemFrom.ConnectionString + strADDINFO;
                if (itemFrom.DataProvider == "Oracle")
                    itemTo.UserID = itemFrom.UserID + strADDINFO;
                else
                    itemTo.UserID = itemFrom.UserID;
                itemTo.Password = itemFrom.Password;
            }
        }
        /// <summary>
        /// Copies every field unconditionally, replacing whatever the target held.
        /// </summary>
        private static void CopyItemSame(Big2DBConnConfigItem itemFrom, Big2DBConnConfigItem itemTo)
        {
            itemTo.DataProvider = itemFrom.DataProvider;
            itemTo.DataSource = itemFrom.DataSource;
            itemTo.ConnectionString = itemFrom.ConnectionString;
            itemTo.UserID = itemFrom.UserID;
            itemTo.Password = itemFrom.Password;
        }

        /// <summary>
        /// Prompts for each field in turn, provider first, because the provider decides the
        /// defaults and which blank answers are accepted. An empty answer keeps the shown current
        /// value. Edits are written straight into the passed entry.
        /// </summary>
        private static void ConnInfo(Big2DBConnConfigItem item)
        {
            Console.WriteLine("");
            Console.WriteLine("*** " + item.DBName + " DB ***");
            String strDataProvider;
            for (; ; )
            {
                Console.WriteLine("DBMS Type(SqlServer, Oracle, MySql, Postgres)?");
                if (item.DataProvider != null && item.DataProvider.Length > 0)
                    Console.WriteLine("Current=" + item.DataProvider);
                strDataProvider = Console.ReadLine();
                // Blank input keeps the stored provider. With no stored provider, blank falls to
                // the default case and the question is asked again.
                if (item.DataProvider != null && strDataProvider.Length < 1)
                    strDataProvider = item.DataProvider;
                // Normalises the answer's casing, so "postgres" is stored as "Postgres". Any other
                // text repeats the question.
                switch (strDataProvider.ToUpper())
                {
                    case "SQLSERVER": strDataProvider = "SqlServer"; break;
                    case "ORACLE": strDataProvider = "Oracle"; break;
                    case "MYSQL": strDataProvider = "MySql"; break;
                    case "POSTGRES": strDataProvider = "Postgres"; break;
                    default: continue;
                }
                break;
            }
            item.DataProvider = strDataProvider;
            // Defaults are filled only into empty fields, so the loops below always have a current
            // value to offer. Postgres lowercases the name: FENLAVAN_2ND gives
            // Database=fenlavan_2nd.
            if (item.DataSource == null || item.DataSource.Length < 1)
            {
                switch (item.DataProvider)
                {
                    case "SqlServer": item.DataSource = "127.0.0.1,1433"; break;
                    case "Oracle": item.DataSource = "127.0.0.1:1521/orcl"; break;
                    case "MySql": item.DataSource = "127.0.0.1"; break;
                    case "Postgres": item.DataSource = "127.0.0.1:5432"; break;
                }
            }
            if (item.ConnectionString == null || item.ConnectionString.Length < 1)
            {
                switch (item.DataProvider)
                {
                    case "SqlServer": item.ConnectionString = "Initial Catalog=" + item.DBName; break;
                    case "Oracle": item.ConnectionString = ""; break;
                    case "MySql": item.ConnectionString = "Initial Catalog=" + item.DBName; break;
                    case "Postgres": item.ConnectionString = "Database=" + item.DBName.ToLower(); break;
                }
            }
            // Login and password both default to the entry's name.
            if (item.UserID == null || item.UserID.Length < 1)
                item.UserID = item.DBName;
            if (item.Password == null || item.Password.Length < 1)
                item.Password = item.DBName;

            String strDataSource;
            for (; ; )
            {
                Console.WriteLine("Data Source?");
                Console.WriteLine("ex, SqlServer=127.0.0.1,1433");
                Console.WriteLine("    Oracle=127.0.0.1:1521/orcl");
                Console.WriteLine("    MySql=127.0.0.1");
                Console.WriteLine("    Postgres=127.0.0.1:5432");

                if (item.DataSource != null && item.DataSource.Length > 0)
                    Console.WriteLine("Current=" + item.DataSource);
                strDataSource = Console.ReadLine();
                if (item.DataSource != null && strDataSource.Length < 1)
                    strDataSource = item.DataSource;

                // After the defaults above, the data source is non-empty for all four providers,
                // so a blank answer accepts it.
                if (strDataSource.Length > 0)
                    break;
            }
            item.DataSource = strDataSource;

            String strConnectionString;
            for (; ; )
            {
                Console.WriteLine("Connection String?");
                Console.WriteLine("ex, SqlServer=Initial Catalog=" + item.DBName);
                Console.WriteLine("    Oracle=");
                Console.WriteLine("    MySql=Initial Catalog=" + item.DBName);
                Console.WriteLine("    Postgres=Database=" + item.DBName.ToLower());

                if (item.ConnectionString != null && item.ConnectionString.Length > 0)
                    Console.WriteLine("Current=" + item.ConnectionString);
                strConnectionString = Console.ReadLine();
                // A kept value is trimmed, unlike typed input, which is stored exactly as entered.
                if (item.ConnectionString != null && strConnectionString.Length < 1)
                    strConnectionString = item.ConnectionString.Trim();

                // Oracle is the one provider allowed an empty connection string. Its default is
                // "", so no current value is shown and a blank answer is accepted.
                if (item.DataProvider == "SqlServer") { if (strConnectionString.Length < 1) continue; }
                if (item.DataProvider == "MySql") { if (strConnectionString.Length < 1) continue; }
                if (item.DataProvider == "Postgres") { if (strConnectionString.Length < 1) continue; }
                break;
            }
            item.ConnectionString = strConnectionString;

            String strUserID;
            for (; ; )
            {
                Console.WriteLine("Login ID?");

                if (item.UserID != null && item.UserID.Length > 0)
                    Console.WriteLine("Current=" + item.UserID);
                strUserID = Console.ReadLine();
                if (item.UserID != null && strUserID.Length < 1)
                    strUserID = item.UserID;

                if (strUserID.Length > 0)
                    break;
            }
            item.UserID = strUserID;
            String strPassword;
            for (; ; )
            {
                Console.WriteLine("Password?");
                // The current password is shown as one asterisk per character, so an 8-character
                // password prints eight asterisks.
                if (item.Password != null && item.Password.Length > 0)
                    Console.WriteLine("Current=" + new String('*', item.Password.Length));
                strPassword = Console.ReadLine();
                if (item.Password != null && strPassword.Length < 1)
                    strPassword = item.Password;

                if (strPassword.Length > 0)
                    break;
            }
            item.Password = strPassword;

        }
    }
}
