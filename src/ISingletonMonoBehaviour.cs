/*
 * Exposes whether an object is flagged as a singleton.
 */
using UnityEngine;

interface ISingletonMonoBehaviour
{
	bool isSingletonObject { get; }
}
