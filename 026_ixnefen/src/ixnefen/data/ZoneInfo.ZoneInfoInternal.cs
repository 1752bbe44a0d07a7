using System.Runtime.Versioning;
using ixnefen.err;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
    public partial class ZoneInfo {
        /// <summary>
        /// Holds a zone id and its name. The fields are public and also exposed through properties,
        /// so either one can change after construction.
        /// </summary>
        public class ZoneInfoInternal {
            public int id;
            public string name;

            public int Id
            {
                get { return id; }
                set { id = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public ZoneInfoInternal(int id, string name) {
                this.id = id;
                this.name = name;
            }
        }
    }
}
