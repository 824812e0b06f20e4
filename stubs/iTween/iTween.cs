// Stand-in for iTween: tweens end at once (RotateTo sets the rotation); shakes and pauses do nothing.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutElastic }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (var i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		if (args["rotation"] is Vector3 rotation)
			target.transform.rotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
	}

	public static void ShakePosition(GameObject target, Hashtable args) {}
	public static void Pause(GameObject target) {}
	public static void Resume(GameObject target) {}
}
