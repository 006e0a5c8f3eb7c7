/*
 * A static event hub: each type argument gets its own subscriber list, fired by TriggerEvent.
 */
using UnityEngine;

public static class GenericDelegate<T> {
    public delegate void IndefiniteDelegate(T eventParam);

    public static event IndefiniteDelegate EventDelegate;

    public static void TriggerEvent(T eventParam) {
        EventDelegate(eventParam);
    }
}
