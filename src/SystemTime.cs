/*
 * Gives wall-clock seconds from DateTime.Now ticks, which are 100 ns each, and seconds elapsed
 * since the class was initialized.
 */
using System;
using UnityEngine;

public static class SystemTime {
	static double _timeAtLaunch = time;

	public static double time {
		get {
			var ticks = System.DateTime.Now.Ticks;

			var sec = ticks * 1e-7;

			return sec;
		}
	}

	public static double timeSinceLaunch {
		get {
			return time - _timeAtLaunch;
		}
	}
}
