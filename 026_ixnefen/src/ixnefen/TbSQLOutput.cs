/*
 * Collects attribute values for a structured type, then getStruct builds a BrisaniaUdt from the
 * descriptor, the connection and the collected array. Values are added in order through write(x),
 * at an explicit position, or by matching a name in the descriptor.
 */
using System;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;
using ixnefen.data;

namespace ixnefen
{
	/// <summary>
	/// Summary description for SQLOutput.
	/// </summary>
	public class TbSQLOutput
	{
		private TbStructDescriptor descriptor;
		private object[] attributes;
		/// <summary>
		/// Next slot for sequential writes; indexed and named writes do not move it.
		/// </summary>
		int index;
		internal BrisaniaConnection conn;
		private TbArrayDescriptor arrayDescriptor;


		public TbSQLOutput(TbStructDescriptor descriptor,
							BrisaniaConnection conn
						)
		{
			this.descriptor = descriptor;
			// One slot per descriptor field, each starting as null.
			attributes = new object[descriptor.getNumOfFields()];
			this.conn = conn;
			index = 0;
		}

		public TbSQLOutput(ixnefen.data.TbArrayDescriptor arrayDescriptor, Brisania.DataAccess.Client.BrisaniaConnection conn)
		{
			this.arrayDescriptor = arrayDescriptor;
			// The array form holds a single slot.
			attributes = new object[1];
			this.conn = conn;
			index = 0;
		}

		public BrisaniaUdt getStruct()
		{
			return new BrisaniaUdt(descriptor, conn, attributes);
		}

        /// <summary>
        /// writes the given object to the stream.
        /// </summary>
        /// <param name="x"></param>
		public void write(object x)
		{
			// Writing past the last slot throws IndexOutOfRangeException.
			attributes[index] = x;
			++index;
		}

		public void write(object x, int attrIndex)
		{
			if (attrIndex < 0 || attrIndex >= attributes.Length)
            {
                throw new ArgumentException("attrIndex");
			}			
			
			attributes[attrIndex] = x;
		}

		public void write(object x, string attrName)
		{
			// The name must exactly match an entry of descriptor.getAttributeTypeNames(); if none
			// matches, ArgumentException is thrown.
			int attrIndex = Array.IndexOf(descriptor.getAttributeTypeNames(), attrName);
			if (attrIndex == -1)
			{
				throw new ArgumentException("attrName");
			}
			attributes[attrIndex] = x;
		}

		public object[] getAttributes()
		{
			// Returns the internal array itself, so later writes show through it.
			return attributes;
		}
	}
}
