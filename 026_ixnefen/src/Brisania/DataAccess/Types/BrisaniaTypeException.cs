/*
 * A serializable SystemException base that keeps its own message text in a private field and
 * returns it through an overridden Message, instead of the text SystemException would hold. Every
 * constructor and getter first logs, when Debug.TRACE is set, the runtime type name, the member
 * name and the value involved.
 */
using System;
using System.Reflection;
using ixnefen;
using System.Runtime.Serialization;

namespace Brisania.DataAccess.Types
{
  [Serializable]
  public class BrisaniaTypeException : SystemException
  {
    protected string m_mesg;
    protected int m_number;

    private string message;
    private int number;
    private string source;

    /// <summary>
    /// SystemException's parameterless constructor runs implicitly, so the base holds no text of
    /// its own; only this.message carries the argument, and Message returns it.
    /// </summary>
    public BrisaniaTypeException(string message)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, message);
        }
        this.message = message;
    }

    protected BrisaniaTypeException(SerializationInfo info, StreamingContext context)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, info.ToString(), context.ToString(),"Not Implemented.");
        }
    }

    public override string Message
    {
        get 
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, message, "Not Implemented.");
            }
            return message; 
        }
    }

    public int Number
    {
        get 
        { 
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, number, "Not Implemented.");
            }
            return number; 
        }
    }

    /// <summary>
    /// Overriding Source means the private source field is returned in place of the value Exception
    /// would otherwise supply.
    /// </summary>
    public override string Source
    {
        get 
        { 
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, source, "Not Implemented.");
            }
            return source; 
        }
    }
  }
}
