using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// The parameters of a BrisaniaCommand, by position or by name
	/// (a name is found with or without its leading ':').
	/// </summary>
	public sealed class BrisaniaParameterCollection : DbParameterCollection
	{
		private readonly List<BrisaniaParameter> items = new List<BrisaniaParameter>();
		private int defferdParameterCnt;

		public BrisaniaParameterCollection()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
		}

		public new BrisaniaParameter this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		/// <summary>
		/// The parameter of that name, null when there is none.
		/// </summary>
		public new BrisaniaParameter this[string parameterName]
		{
			get
			{
				int index = IndexOf(parameterName);
				return index < 0 ? null : items[index];
			}
			set
			{
				int index = IndexOf(parameterName);
				if (index < 0)
					throw new IndexOutOfRangeException("Parameter not found: " + parameterName);
				items[index] = value;
			}
		}

		/* parameters bound as deferred data (sent with PUT_DATA) */
		internal int DefferdParameterCnt
		{
			get { return defferdParameterCnt; }
			set { defferdParameterCnt = value; }
		}

		internal int OutParameterCnt
		{
			get { return countDirection(ParameterDirection.Output); }
		}

		internal int InOutParameterCnt
		{
			get { return countDirection(ParameterDirection.InputOutput); }
		}

		internal int ReturnParameterCnt
		{
			get { return countDirection(ParameterDirection.ReturnValue); }
		}

		private int countDirection(ParameterDirection direction)
		{
			int count = 0;
			foreach (BrisaniaParameter p in items)
			{
				if (p.Direction == direction)
					count++;
			}
			return count;
		}

		public BrisaniaParameter Add(BrisaniaParameter param)
		{
			items.Add(param);
			return param;
		}

		public BrisaniaParameter Add(string name, object val)
		{
			return Add(new BrisaniaParameter(name, val));
		}

		public BrisaniaParameter Add(string name, BrisaniaDbType dbType)
		{
			return Add(new BrisaniaParameter(name, dbType));
		}

		public BrisaniaParameter Add(string name, BrisaniaDbType dbType, int size)
		{
			return Add(new BrisaniaParameter(name, dbType, size));
		}

		public BrisaniaParameter Add(string name, BrisaniaDbType dbType, ParameterDirection direction)
		{
			return Add(new BrisaniaParameter(name, dbType, direction));
		}

		public BrisaniaParameter Add(string name, BrisaniaDbType dbType, object val, ParameterDirection direction)
		{
			return Add(new BrisaniaParameter(name, dbType, val, direction));
		}

		public BrisaniaParameter Add(string name, BrisaniaDbType dbType, int size, object val, ParameterDirection direction)
		{
			return Add(new BrisaniaParameter(name, dbType, size, val, direction));
		}

		public BrisaniaParameter Add(string name, BrisaniaDbType dbType, int size, string srcColumn)
		{
			return Add(new BrisaniaParameter(name, dbType, size, srcColumn));
		}

		public override int Add(object value)
		{
			Add((BrisaniaParameter)value);
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Clear()
		{
			items.Clear();
			defferdParameterCnt = 0;
		}

		public override bool Contains(object value)
		{
			return items.Contains(value as BrisaniaParameter);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public override int IndexOf(object value)
		{
			return items.IndexOf(value as BrisaniaParameter);
		}

		public override int IndexOf(string parameterName)
		{
			if (parameterName == null)
				return -1;
			string name = parameterName.StartsWith(":") ? parameterName.Substring(1) : parameterName;
			for (int i = 0; i < items.Count; i++)
			{
				string itemName = items[i].ParameterName;
				if (itemName == null)
					continue;
				if (itemName.StartsWith(":"))
					itemName = itemName.Substring(1);
				if (string.Equals(itemName, name, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		public override void Insert(int index, object value)
		{
			items.Insert(index, (BrisaniaParameter)value);
		}

		public override void Remove(object value)
		{
			items.Remove((BrisaniaParameter)value);
		}

		public override void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index < 0)
				throw new IndexOutOfRangeException("Parameter not found: " + parameterName);
			items.RemoveAt(index);
		}

		public override object SyncRoot
		{
			get { return ((ICollection)items).SyncRoot; }
		}

		protected override DbParameter GetParameter(int index)
		{
			return items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index < 0)
				throw new IndexOutOfRangeException("Parameter not found: " + parameterName);
			return items[index];
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			items[index] = (BrisaniaParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			this[parameterName] = (BrisaniaParameter)value;
		}
	}
}
