/*
 * Static settings kept across scene loads: whether sound plays and the current level number.
 */
using UnityEngine;

public class Globel {
	public static bool openMusic = true;
	public static int now;
}
