using UnityEngine;

/// <summary>
/// Sits on the Manager and is switched on when a control row starts a key rebind. While on, it
/// hands the next key pressed to ManagerMenu.rebindKeyCode and switches itself off once the rebind
/// is over, whether it was completed here or cancelled elsewhere.
/// </summary>
public class OnKeyRebindGUI : MonoBehaviour {

	static KeyCode[] keyCodes = (KeyCode[])System.Enum.GetValues(typeof(KeyCode));

	void Update() {
		// Escape and the right and left mouse buttons cancel a rebind through ManagerMenu itself.
		if (!GetComponent<ManagerMenu>().isCurrentlyRebindingKey) {
			enabled = false;
			return;
		}

		foreach (KeyCode kc in keyCodes) {
			// The left and right buttons are never handed on: they only end the rebind.
			if (kc == KeyCode.Mouse0 || kc == KeyCode.Mouse1) {
				continue;
			}
			if (Input.GetKeyDown(kc)) {
				GetComponent<ManagerMenu>().rebindKeyCode(kc);
				break;
			}
		}

		if (!GetComponent<ManagerMenu>().isCurrentlyRebindingKey) {
			enabled = false;
		}
	}
}
