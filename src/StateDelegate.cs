/*
 * Only holds the parameterless Callback delegate type used by the state callbacks.
 */
using UnityEngine;

public class StateDelegate : MonoBehaviour
{
    public delegate void Callback();
}
