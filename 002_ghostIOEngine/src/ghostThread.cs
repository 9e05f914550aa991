/*
 * Runs a subclass's ThreadFunction on a new thread created by Start, then marks it done. After
 * that, each call to Update returns true and runs OnFinished again.
 */
using UnityEngine;
using System.Threading;



public class ghostThread
{
    /// <summary>
    /// Read and written under m_Handle, because the worker sets it while other threads may poll it.
    /// </summary>
    private bool m_IsDone = false;
    private object m_Handle = new object();
    private Thread m_Thread = null;
    public ghostThread()
    {

    }
    public bool IsDone
    {
        get
        {
            lock (m_Handle)
            {
                return m_IsDone;
            }
        }
        set
        {
            lock (m_Handle)
            {
                m_IsDone = value;
            }
        }
    }

    public virtual void Start()
    {
        m_Thread = new Thread(Run);
        m_Thread.Start();
    }
    protected virtual void ThreadFunction() { }
    protected virtual void OnFinished() { }
    public virtual bool Update()
    {
        if (IsDone)
        {
            OnFinished();
            return true;
        }
        return false;
    }
    private void Run()
    {
        ThreadFunction();
        IsDone = true;
    }
}
