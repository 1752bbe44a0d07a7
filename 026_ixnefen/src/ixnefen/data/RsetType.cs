/*
 * Defines seven result-set kinds, each pairing a rank with a type code and a concurrency code.
 * Ranks 1 and 2 use type 1003, ranks 3 and 4 use 1004, and ranks 5 and 6 use 1005. Odd ranks use
 * concurrency 1007 and even ranks use 1008. Flags such as Scrollable and Updatable are derived
 * from the rank, and static lookups map codes or ranks back to the shared instances.
 */
using System;

namespace ixnefen.data
{
	public class RsetType
	{
		public static readonly RsetType NULL = new RsetType(0, -1, -1);
		public static readonly RsetType FWRD = new RsetType(1, 1003, 1007);
		public static readonly RsetType FWUP = new RsetType(2, 1003, 1008);
		public static readonly RsetType SIRD = new RsetType(3, 1004, 1007);
		public static readonly RsetType SIUP = new RsetType(4, 1004, 1008);
		public static readonly RsetType SSRD = new RsetType(5, 1005, 1007);
		public static readonly RsetType SSUP = new RsetType(6, 1005, 1008);
		public static readonly int DEFAULT_TYPE = 1003;
		public static readonly int DEFAULT_CONCURRENCY = 1007;

		private int rank;
		private int type;
		private int concurrency;

		public virtual int Concurrency
		{
			get
			{
				return concurrency;
			}
		}

		/// <summary>
		/// Returns the shared instance for this rank rather than a new object. An unknown rank
		/// falls back to FWRD.
		/// </summary>
		public virtual RsetType Copy
		{
			get
			{
				switch(rank)
				{
					case 0:
						return NULL;
					case 1:
						return FWRD;
					case 2:
						return FWUP;
					case 3:
						return SIRD;
					case 4:
						return SIUP;
					case 5:
						return SSRD;
					case 6:
						return SSUP;
					default:
						return FWRD;
				}
			}
		}

		public virtual int Rank
		{
			get
			{
				return rank;
			}
		}

		public virtual int Type
		{
			get
			{
				return type;
			}
		}

		public virtual bool Scrollable
		{
			get
			{
				// True for ranks 3 to 6, the ones with type 1004 or 1005.
				return rank > RsetType.FWUP.rank;
			}
		}

		public virtual bool Sensitive
		{
			get
			{
				return rank == RsetType.SSRD.rank || rank == RsetType.SSUP.rank;
			}
		}

		public virtual bool Updatable
		{
			get
			{
				return rank == FWUP.rank || rank == SIUP.rank || rank == SSUP.rank;
			}
		}

		/// <summary>
		/// we are always going to keep cursors open after commit,
		/// thus, we will never sent any holdability to the server.
		/// this method is maintained as a place holder for future usage.
		/// </summary>
		public virtual int Holdability
		{
			get
			{
				return 1;
			}
		}

		private RsetType(int rank1, int type1, int concur1)
		{
			type = type1;
			concurrency = concur1;
			rank = rank1;
		}

		public override bool Equals(object obj)
		{
			if(obj == null || !(obj is RsetType))
			{
				return false;
			}
			RsetType other = (RsetType)obj;
			return other.rank == rank && other.type == type && other.concurrency == concurrency;
		}

		/// <summary>
		/// Maps a rank to a read-only instance, using SIRD for every rank from 3 to 6, so ranks 5
		/// and 6 lose their 1005 type code. Unknown ranks yield FWRD.
		/// </summary>
		public static RsetType getDownGradedRsetType(int rank)
		{
			switch(rank)
			{
				case 0:
					return NULL;
				case 1:
					return FWRD;
				case 2:
					return FWRD;
				case 3:
					return SIRD;
				case 4:
					return SIRD;
				case 5:
					return SIRD;
				case 6:
					return SIRD;
				default:
					return FWRD;
			}
		}

		/// <summary>
		/// Exact code pairs return the matching instance. Otherwise a type below 1004 gives FWRD
		/// and anything else gives SIRD, so (1005, 1009) yields SIRD.
		/// </summary>
		public static RsetType getRsetType(int type, int concurrency)
		{
			if(type == 1003 && concurrency == 1007)
			{
				return FWRD;
			}
			if(type == 1003 && concurrency == 1008)
			{
				return FWUP;
			}
			if(type == 1004 && concurrency == 1007)
			{
				return SIRD;
			}
			if(type == 1004 && concurrency == 1008)
			{
				return SIUP;
			}
			if(type == 1005 && concurrency == 1007)
			{
				return SSRD;
			}
			if(type == 1005 && concurrency == 1008)
			{
				return SSUP;
			}
			if(type < 1004)
			{
				return FWRD;
			}
			else
			{
				return SIRD;
			}
		}

		/// <summary>
		/// True for ranks 2, 4, 5 and 6.
		/// </summary>
		public virtual bool useRowId()
		{
			return (rank != 0 && rank != 1 && rank != 3);
		}

		/// <summary>
		/// Instances come only from the static fields because the constructor is private, and each
		/// has a distinct rank, so reference hashing agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
