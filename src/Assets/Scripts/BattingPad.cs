/*
 * Empty component, likely a marker on batting pad objects.
 */
using UnityEngine;

public class BattingPad : MonoBehaviour
{
}
