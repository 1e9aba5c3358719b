/*
 * Holds only a static OnceReloaded flag for this reload script.
 */
using UnityEngine;

public class reload_script_kriss : MonoBehaviour {

	public static bool OnceReloaded;
}
