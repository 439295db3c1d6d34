/*
 * An empty behaviour that adds nothing to its object.
 */
using UnityEngine;

public class ChangeSeverBtn : MonoBehaviour {
}
