/*
 * Holds only a static OnceReloaded flag for this weapon's reload.
 */
using UnityEngine;

public class reload_script_556 : MonoBehaviour {

	public static bool OnceReloaded;
}
