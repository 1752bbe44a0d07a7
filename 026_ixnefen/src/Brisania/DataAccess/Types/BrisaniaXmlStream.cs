/*
 * Implements the Stream contract and ICloneable over a set of private fields. Each member logs its
 * name and arguments when Debug.TRACE is set, then returns a field or a fixed result. No member
 * assigns the private fields except the Position setter. As a result, the capability flags read
 * false, Length and a fresh Position read zero, and Connection and Value read null. Both Read
 * overloads and Seek return 0, while Write, Flush, SetLength and Close change nothing.
 */
using System;
using System.IO;
using ixnefen;

namespace Brisania.DataAccess.Types
{
  public sealed class BrisaniaXmlStream : Stream, ICloneable
  {
    private bool canRead;
    private bool canSeek;
    private bool canWrite;
    private Client.BrisaniaConnection conn;
    private long length;
    private long position;
    private String value;

    public
    BrisaniaXmlStream(BrisaniaXmlType xmlType)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Not implemented.");
        }
    }
    
    /**
         * Returns the capablity of the stream to be read.
         *
         * @return        returns true if stream is readable
         */
    public override bool CanRead
    {
        get
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Not implemented.", canRead);
            }
            // canRead keeps its default of false, and wrappers such as StreamReader check this
            // flag and reject the stream in their constructor.
            return canRead; 
        }
    }
    
    /**
         * Gets a value indicating whether the current stream supports 
         * seeking of data.
         */
    public override bool CanSeek
    {
        get
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Not implemented.", canSeek);
            }
            return canSeek; 
        }
    }
    
    public override bool CanWrite
    {             
        get 
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Not implemented.", canWrite);
            }
            return canWrite;
        }
    }
    
    /**
    * Gets the connection that owns the stream.
    */
    public Client.BrisaniaConnection Connection
    {
        get
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Not implemented.", conn);
            }
            return conn; 
        }
    }

    /// <value>
    /// A long value representing the length of the stream in bytes.
    /// </value>
    public override long Length
    {
        get
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", length);
            }

            // SetLength does not update this field, so it stays at its default of 0.
            return length;
        }
    } 
    
    /// <summary>
    /// The current position within the stream. 
    /// </summary>
    /// <value>
    /// The current position within the stream.
    /// </value>
    public override long Position
    {
        get 
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", position);
            }

            return position;
        }
        // Inside this setter, value is the incoming long and hides the string field of the same
        // name. The log entry and the assignment both use the new position, not the Value text.
        set
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", value);
            }

            // Any number is stored without a range check, so a negative position is kept as given.
            position = value;
        }
    }

    /**
    * Gets the value of the stream as a string. 
    * 
    * @return      The value of the stream as a string.
    */
    public String Value
    {
        get 
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", value);
            }

            // Here value resolves to the string field, since a getter has no implicit parameter.
            return value;
        }
    }
    
    /// <summary>
    /// This returns the same instance rather than a copy, so the clone and the original share every
    /// field. Setting Position through one is visible through the other.
    /// </summary>
    public Object Clone()
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.");
        }

        return this;
    }
        
    /// <summary>
    /// Stream.Dispose calls this method; because it only logs, disposing the stream leaves every
    /// field as it was.
    /// </summary>
    public override void Close()
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.");
        }
    } 

    /// <summary>
    /// This hides Stream.Dispose rather than overriding it, so only calls on a
    /// BrisaniaXmlStream-typed reference land here. A using statement, or a call through a Stream
    /// or IDisposable reference, runs Stream.Dispose, which calls the Close override above.
    /// </summary>
    public void Dispose()
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.");
        }
    }

    public override void Flush()
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.");
        }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", 
                                     buffer, offset, count);
        }

        // Returning 0 signals end of stream to Stream callers, so a typical read loop exits on its
        // first pass and the buffer is left untouched.
        return 0;
    }

    /// <summary>
    /// This overload for char buffers is not part of Stream; it likewise returns 0 and writes
    /// nothing into the buffer.
    /// </summary>
    public int Read(char[] buffer, int offset, int count)
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", buffer, offset, count);
        }

        return 0;
    }
        
    public override long Seek(long offset, SeekOrigin origin)
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", offset, origin);
        }

        // Every offset and origin yields 0, and position is not changed. For example, after
        // Seek(10, SeekOrigin.Begin), Position still reads the earlier value.
        return 0;
    }

    public override void SetLength(long newLength)
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", newLength);
        }
    }

    /// <summary>
    /// The bytes are accepted and discarded; position and length stay as they were.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        if(Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 
                                     "Not implemented.", buffer, offset, count);
        }               
    }
  }
}
