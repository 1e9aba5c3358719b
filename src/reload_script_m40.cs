/*
 * Holds only a static OnceReloaded flag for this weapon's reloads.
 */
using UnityEngine;

public class reload_script_m40 : MonoBehaviour {

	public static bool OnceReloaded;
}
