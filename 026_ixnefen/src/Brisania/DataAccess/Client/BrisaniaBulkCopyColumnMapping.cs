/*
 * Describes how one source column pairs with one destination column for a bulk copy, naming each
 * side either by column name or by zero-based ordinal. Each side keeps one form at a time: setting
 * a name resets that side's ordinal to -1, and setting an ordinal clears its name. An ordinal of
 * -1 means the side is identified by name. Mappings sort by source ordinal alone, so name-based
 * sources (-1) sort before ordinal ones.
 */
using System;
using System.Reflection;

namespace Brisania.DataAccess.Client
{
  public sealed class BrisaniaBulkCopyColumnMapping : System.IComparable
  {
    private string destinationColumn;
    private int destinationOrdinal;
    private string sourceColumn;
    private int sourceOrdinal;

    public BrisaniaBulkCopyColumnMapping ()
    {
      // Calls ixnefen.Debug.logMethod with the class and constructor name only when
      // ixnefen.Debug.TRACE is true; every constructor starts with the same guard.
      if (ixnefen.Debug.TRACE)
      {
        ixnefen.Debug.logMethod(
          "Start Method ",
          this.GetType().Name,
          System.Reflection.MethodBase.GetCurrentMethod().Name);
      }

      // Leaves both names null and both ordinals at -1, so the getters return empty names and -1
      // until a setter runs.
      sourceOrdinal = -1;
      destinationOrdinal = -1;
    }

    public BrisaniaBulkCopyColumnMapping (int sourceColumnOrdinal, int destinationOrdinal)
    {
      if (ixnefen.Debug.TRACE)
      {
        ixnefen.Debug.logMethod(
          "Start Method ",
          this.GetType().Name,
          System.Reflection.MethodBase.GetCurrentMethod().Name);
      }
      this.sourceOrdinal = sourceColumnOrdinal;
      this.destinationOrdinal = destinationOrdinal;
    }

    public BrisaniaBulkCopyColumnMapping (int sourceColumnOrdinal, string destinationColumn)
    {
      if (ixnefen.Debug.TRACE)
      {
        ixnefen.Debug.logMethod(
          "Start Method ",
          this.GetType().Name,
          System.Reflection.MethodBase.GetCurrentMethod().Name);
      }
      this.sourceOrdinal = sourceColumnOrdinal;
      this.destinationColumn = destinationColumn;
      // Setting -1 makes the destination name-based, matching what the DestinationColumn setter
      // does.
      this.destinationOrdinal = -1;
    }

    public BrisaniaBulkCopyColumnMapping (string sourceColumn, int destinationOrdinal)
    {
      if (ixnefen.Debug.TRACE)
      {
        ixnefen.Debug.logMethod(
          "Start Method ",
          this.GetType().Name,
          System.Reflection.MethodBase.GetCurrentMethod().Name);
      }
      this.sourceColumn = sourceColumn;
      this.sourceOrdinal = -1;
      this.destinationOrdinal = destinationOrdinal;
    }

    public BrisaniaBulkCopyColumnMapping (string sourceColumn, string destinationColumn)
    {
      if (ixnefen.Debug.TRACE)
      {
        ixnefen.Debug.logMethod(
          "Start Method ",
          this.GetType().Name,
          System.Reflection.MethodBase.GetCurrentMethod().Name);
      }
      this.sourceColumn = sourceColumn;
      this.destinationColumn = destinationColumn;
      this.sourceOrdinal = -1;
      this.destinationOrdinal = -1;
    }

    public string DestinationColumn
    {
      get
      {
        // Returns string.Empty for a null name, for example after DestinationOrdinal = 3 clears
        // it, so callers never get null.
        return this.destinationColumn==null?string.Empty:this.destinationColumn;
      }
      set
      {
        this.destinationOrdinal = -1;
        this.destinationColumn  = value;
      }
    }

    public int DestinationOrdinal
    {
      get
      {
        return this.destinationOrdinal;
      }
      set
      {
        // A negative value is rejected here, so -1 can only come from a constructor or a name
        // setter.
        if (0 > value)
        {
          throw new IndexOutOfRangeException();
        }
        this.destinationColumn  = null;
        this.destinationOrdinal = value;
      }
    }

    public string SourceColumn
    {
      get
      {
        return this.sourceColumn==null? string.Empty : this.sourceColumn;
      }
      set
      {
        this.sourceOrdinal = -1;
        this.sourceColumn  = value;
      }
    }

    public int SourceOrdinal
    {
      get
      {
        return this.sourceOrdinal;
      }
      set
      {
        if (0 > value)
        {
          throw new IndexOutOfRangeException();
        }
        this.sourceColumn  = null;
        this.sourceOrdinal = value;
      }
    }


    public int CompareTo(object obj)  //IComparable
    {
      if (obj is BrisaniaBulkCopyColumnMapping)
      {
        // Only source ordinals are compared, so two mappings with name-based sources (both -1)
        // compare equal. Any other argument, null included, fails the type test and throws.
        return this.sourceOrdinal.CompareTo(((BrisaniaBulkCopyColumnMapping) obj).sourceOrdinal);
      }
      throw new ArgumentException();
    }
  }
}
