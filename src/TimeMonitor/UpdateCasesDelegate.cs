/*
 * Declares a parameterless delegate whose target returns a non-generic, untyped ArrayList.
 */
using System.Collections;

namespace TimeMonitor
{
    public delegate ArrayList UpdateCasesDelegate();
}
