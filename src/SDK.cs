/*
 * Offers a static Log method that takes a message and does nothing with it.
 */
using UnityEngine;

public class SDK {
	public static void Log (string log) {
	}
}
