using UnityEngine;

// Build indexes of the scenes.
public enum Levels {
	Menu = 0
}
