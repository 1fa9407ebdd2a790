/*
 * Declares a void callback taking an IAsyncResult, shaped like System.AsyncCallback.
 */
using System;

namespace TimeMonitor
{
    public delegate void CallbackDelegate(IAsyncResult ar);
}
