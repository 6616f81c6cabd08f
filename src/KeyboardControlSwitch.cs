/*
 * Holds a single public KeyboardControl flag; nothing here reads or sets it.
 */
using UnityEngine;
public class KeyboardControlSwitch : MonoBehaviour
{
    public bool KeyboardControl;
}
