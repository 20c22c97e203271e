/*
 * Concrete observer that adds nothing to AbstractEventObserver, giving each instance its own
 * listener table.
 */
using UnityEngine;

public class OptionEventObserver : AbstractEventObserver
{
    public OptionEventObserver()
    {

    }
}
