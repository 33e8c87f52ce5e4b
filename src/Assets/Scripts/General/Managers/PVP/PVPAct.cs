/*
 * Base for PVP acts run as coroutines. The default doAct yields null once, which waits a single
 * frame, and then ends; subclasses override it.
 */
using System.Collections;

public class PVPAct
{
    public virtual IEnumerator doAct()
    {
        yield return null;
    }
}
