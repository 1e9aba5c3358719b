/*
 * Holds only the static _unlimitAmmo flag, shared by every script.
 */
using UnityEngine;

public class main_init : MonoBehaviour {

	public static bool _unlimitAmmo;
}
