/*
 * Shakes a camera's object through iTween; the Vector3 overload reads x and y as shake amounts and
 * z as the duration.
 */
using UnityEngine;

public static class CameraHelper
{
	public static void CameraShake( Camera cameraToShake, Vector3 shakeCamParams ) {
		CameraShake( cameraToShake, shakeCamParams.x, shakeCamParams.y, shakeCamParams.z );
    }

	public static void CameraShake( Camera cameraToShake, float amountX, float amountY, float time ) {
		iTween.ShakePosition( cameraToShake.gameObject,
			iTween.Hash( "amount", new Vector3( amountX, amountY, 0 ),
				"time", time ) );
	}
}
