// Replaces NGUI's UIGrid: the component that lays children out in a grid. The game only holds
// references to its grids and calls none of their members.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
