/*
 * Holds an Inspector-set array of GameObjects and has no behaviour of its own.
 */
using UnityEngine;

public class ScrollViewExParam : MonoBehaviour
{
    public GameObject[] scroll_together_array;
}
