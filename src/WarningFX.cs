/*
 * Empty component that holds no fields and defines no behaviour.
 */
using UnityEngine;

public class WarningFX : MonoBehaviour {
}
