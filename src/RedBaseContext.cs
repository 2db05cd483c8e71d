/*
 * Base UI context that passes its UIType through to BaseContext.
 */
using UI;
using UnityEngine;

public class RedBaseContext : BaseContext
{
    public RedBaseContext(UIType uIType) : base(uIType)
    {

    }
}
