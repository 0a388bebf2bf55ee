/*
 * Holds one inspector-set integer, debugAmount, with no behaviour of its own.
 */
using UnityEngine;

public class PerformenceTestHelper : MonoBehaviour
{
    [SerializeField]
    private int debugAmount;
}
