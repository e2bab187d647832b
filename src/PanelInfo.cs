using UnityEngine;

/// <summary>
/// Sits on a structure or task panel row and remembers the tile it stands for. type says what the
/// task row shows ("Build", "Remove" or "Repair"); z holds the structure's rotation.
/// </summary>
public class PanelInfo : MonoBehaviour {

	public string type;
	int x;
	int y;
	int z;

	public void setXYZ(int newX, int newY, int newZ) {
		x = newX;
		y = newY;
		z = newZ;
	}

	public int getX() {
		return x;
	}

	public int getY() {
		return y;
	}

	public int getZ() {
		return z;
	}
}
