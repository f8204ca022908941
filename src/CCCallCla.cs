/*
 * Hands out a CCCallFunc delegate that does nothing when invoked.
 */
using UnityEngine;

public delegate void CCCallFunc();

public class CCCallCla
{
    public static CCCallFunc getCCallFunc()
    {
        return new CCCallFunc(NothingFunc);
    }

    public static void NothingFunc()
    { }
}
